/*
 * Ties the ball to coins in three ways. Activate loads the ability, and on the next brick
 * collision the coin trigger is switched on for 0.03 s; every plain brick inside that trigger
 * drops a coin. Shoot spends one coin to fire a bullet toward the touch point, and the ball
 * recoils away from it. The super hides every DestroyBrick, puts a coin in its place and blinks
 * the coins after 3 s. It then brings the bricks back: a brick whose coin is gone explodes, and
 * the remaining coins are removed.
 */
using System.Collections;
using UnityEngine;

public class SmashyGreedy : MonoBehaviour, IAbility {
	private Ball ball;
    public GameObject coin;
    public CircleCollider2D coinCollider;
    public SpriteRenderer aura;
    bool loaded;
    DestroyBrick[] bricks;
    MeshRenderer[] coins;
    public AudioClip megaFX;
    public AudioClip shootFX;
    public AudioClip[] coinFX;
    bool mega;
    int lit;
    public GameObject bullet;
	void Start () {
		ball = GetComponent<Ball>();
	}
	public void Activate()
    {
        if (mega)
        {
            mega = false;
            ball.superEnd();
            AudioManager.instance.playSound(megaFX);
            // The mega path also sets loaded, so one super gives both the coin swap and a loaded
            // coin burst on the next brick hit.
            aura.GetComponent<Animation>().Play();
            bricks = FindObjectsOfType<DestroyBrick>();
            // coins[i] belongs to bricks[i], and endsuper relies on this index pairing.
            coins = new MeshRenderer[bricks.Length];
            for (int i = 0; i < bricks.Length; i ++){
                bricks[i].gameObject.SetActive(false);
                GameObject go = Instantiate(coin, bricks[i].transform.position, Quaternion.identity) as GameObject;
                coins[i] = go.GetComponent<MeshRenderer>();
            }
            StartCoroutine("endsuper");
        }
        loaded = true;
    }
	public bool Shoot(){
        // A shot needs a started, unfinished level and at least one coin; otherwise nothing is
        // fired and false is returned.
        if (LevelManager.instance.start && !LevelManager.instance.end && GameManager.coins > 0)
        {
            GameObject go = Instantiate(bullet, transform.position, Quaternion.identity) as GameObject;
            Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
            rb.velocity = new Vector2(ball.touch_event.v2.x - transform.position.x, ball.touch_event.v2.y - transform.position.y).normalized * 30;
            // The recoil is a third of the bullet's velocity: for a touch straight above, the
            // bullet gets (0,30) and the ball loses 10 of its upward speed.
            ball.rigid.velocity -= rb.velocity/3;
            GUIManager.instance.addCoin(-1);
            AudioManager.instance.playSoundPitched(shootFX);
            return true;
        }
        return false;
    }
    public void SuperActivate()
    {
        mega = true;
    }
    private IEnumerator endsuper(){
        // After 3 s the coins switch off, on, off and on at 0.3 s intervals, and the bricks return
        // 4.2 s after activation.
        yield return new WaitForSeconds(3);
        for (int i = 0; i < coins.Length; i++)
        {
            if (coins[i] != null)
            {
                coins[i].enabled = false;
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < coins.Length; i++)
        {
            if (coins[i] != null)
            {
                coins[i].enabled = true;
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < coins.Length; i++)
        {
            if (coins[i] != null)
            {
                coins[i].enabled = false;
            }
        }
        yield return new WaitForSeconds(0.3f);
        for (int i = 0; i < coins.Length; i++)
        {
            if (coins[i] != null)
            {
                coins[i].enabled = true;
            }
        }
        yield return new WaitForSeconds(0.3f);
        for(int i = 0; i < coins.Length; i++){
            bricks[i].gameObject.SetActive(true);
            // A coin that tests as null has been destroyed during the wait, so its brick is
            // exploded with strength 2; otherwise only the coin is removed.
            if (coins[i] == null && bricks[i] != null)
            {
                bricks[i].explode(ball,2);
            }
            else{
                Destroy(coins[i].gameObject);
            }
        }
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(loaded){
            if (other.collider.gameObject.CompareTag("brick") || (lit == 2 && other.collider.gameObject.CompareTag("metal")))
            {
                ball.lavaImmune = true;
                coinCollider.enabled = true;
                if(Random.Range(0,2) == 0){AudioManager.instance.playSound(coinFX[Random.Range(0, coinFX.Length)]);}
                ball.special = 1;
                aura.GetComponent<Animation>().Play();
                // The coin trigger is live for only 0.03 s, about one or two physics steps, before
                // disable turns it off.
                Invoke("disable",0.03f);
                loaded = false;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Tough bricks never drop coins from the trigger.
        if(other.gameObject.CompareTag("brick") && other.GetComponent<ToughBrick>() == null){
            Instantiate(coin,other.gameObject.transform.position + new Vector3(0,-0.2f), Quaternion.identity);
        }
    }
    private void disable(){
        ball.special = 0;
        coinCollider.enabled = false;
        ball.lavaImmune = false;
    }
}
