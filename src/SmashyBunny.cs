/*
 * Lays eggs next to the ball, alternating them to the left and the right. A static counter
 * `bunnies` caps the number of eggs at five, and a 0.5 s cooldown blocks further laying. A normal
 * activation lays two eggs. The super lays five eggs when none exist; otherwise it lays two and
 * lights every egg that existed before the call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SmashyBunny : MonoBehaviour, IAbility {
    public Ball b;
    bool cooldown;
    public GameObject egg;
    public AudioClip[] eggFX;
    public AudioClip megaFX;
    public static int bunnies = 1;
    public static bool achievement;
    private int sol;
    private int exp;
    bool mega;
    void Start () {
        sol = LayerMask.NameToLayer("solid");
        exp = LayerMask.NameToLayer("explode");
        // The static counter is reset whenever a ball with this ability starts; spawnegg raises it
        // and OnDestroy lowers it.
        bunnies = 0;
        b.special = 1;
        achievement = true;
	}

    public void Activate()
    {
        if(mega){
            mega = false;
            b.superEnd();
            AudioManager.instance.playSound(megaFX);
            // The eggs are collected before any new ones are laid, so delay lights only eggs that
            // were already present.
            Egg[] eggs = FindObjectsOfType<Egg>();
            if(eggs.Length == 0){
                spawnegg();
                spawnegg();
                spawnegg();
                spawnegg();
                spawnegg();
                cooldown = true;
                delay(eggs);
            }else{
                spawnegg();
                spawnegg();
                cooldown = true;
                delay(eggs);
            }
            Invoke("cooloff", 0.5f);
        }
        else{
            spawnegg();
            AudioManager.instance.playSound(eggFX[Random.Range(0,eggFX.Length)]);
            spawnegg();
            cooldown = true;
            Invoke("cooloff", 0.5f);
        }
    }
    int left = 1;
    private void spawnegg(){
        if(!cooldown && bunnies < 5){
            // left flips sign after each egg: the first egg spawns 0.1 to the right with +2 extra
            // x velocity, the next one 0.1 to the left with -2.
            GameObject go = Instantiate(egg, transform.position + new Vector3(0.1f*left, 0, 0), Quaternion.identity) as GameObject;
            bunnies++;
            go.GetComponent<Rigidbody2D>().velocity = b.rigid.velocity + new Vector2(2 * left, 0);
            left = left * -1;
        }
    }
    public void SuperActivate()
    {
        mega = true;
    }
    public bool Shoot()
    {
        return false;
    }

    /// <summary>
    /// Each listed egg gets a fire burst at its position and is lit with this ball.
    /// </summary>
    private void delay(Egg[] buns){
        for(int i = 0; i < buns.Length; i++){
            ParticleManager.instance.fireBoom(buns[i].transform.position);
            buns[i].lite(b);
        }
    }
    private void cooloff(){
        cooldown = false;
    }
    private void OnDestroy(){
        bunnies--;
    }
}
