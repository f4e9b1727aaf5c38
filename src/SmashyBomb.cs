/*
 * Turns the ball into a bomb whose state is kept in `lit`: 0 is idle, 1 is a burning fuse and 2 is
 * an armed mega charge. A normal Activate lights the fuse, which turns the body red after 1.5 s
 * and explodes after 2 s unless a brick is hit first. After SuperActivate, the next Activate grows
 * the ball and arms a big explosion that waits for the next brick or metal contact. Start spawns
 * one reusable explosion object and moves it to the ball on each small blast, while every big
 * blast spawns a new object that is destroyed after 2 s. A ball falling below the dotted line puts
 * out a normal fuse.
 */
using UnityEngine;

public class SmashyBomb : MonoBehaviour ,IAbility {
    private Ball ball;
    public GameObject explosion;
    GameObject myExplosion;
    public GameObject bigExplosion;
    ParticleSystem exParticle;
    public ParticleSystem smoke;
    Animation exAnim;
    public AudioClip[] boom;
    bool mega;
    public AudioClip megaFX;
    public MeshRenderer body;
    public Material redMat;
    public Material blackMat;
    public Material whiteMat;
    Material[] defaultBombyMaterial;
    [HideInInspector]
    public Animator flameparticle;
    AudioSource sizzle;
    int lit = 0;
    void Start () {
        ball = GetComponent<Ball>();
        // The reusable explosion is spawned once, 100 units above the ball with a random roll, and
        // stays there until explode moves it next to the ball.
        myExplosion = Instantiate(explosion, transform.position + new Vector3(0, 100, 0), Quaternion.Euler(0,0,Random.Range(0,360))) as GameObject;
        exParticle = myExplosion.GetComponent<ParticleSystem>();
        exAnim = myExplosion.GetComponent<Animation>();
        myExplosion.GetComponent<Explosion>().ball = ball;
        sizzle = GetComponent<AudioSource>();
        // The default materials are cached because red swaps them out, and explode, bigExplode and
        // unlit must put them back.
        defaultBombyMaterial = body.materials;
	}
    void Update()
    {
        // Only a ball that is below the line and still falling is put out; unlit ignores lit == 2,
        // so an armed mega charge survives this check.
        if (transform.position.y < LineSpawn.instance.dottedline.position.y)
        {
            if(ball.rigid.velocity.y < 0){
                unlit();
            }
        }
    }
    public void Activate(){
        if (GameManager.settings[1])
        {
            sizzle.Play();
        }
        // The mega path arms the charge at once and consumes the super; the else branch skips when
        // lit is 2, so a normal activation can never downgrade an armed mega.
        if (mega)
        {
            KABOOM();
            ball.superEnd();
        }
        else if(lit != 2){
            lit = 1;
            smoke.enableEmission = true;
            // Clearing the pending invokes first makes a second activation restart the full 2 s
            // fuse instead of stacking two sets of timers.
            CancelInvoke();
            Invoke("red", 1.5f);
            Invoke("litExplode", 2f);
        }
    }
    public void SuperActivate(){
        mega = true;
    }
    private void KABOOM(){
        lit = 2;
        // The scale grows by 1.25 on each arming, for example from 1 to 1.25; bigExplode sets it
        // back to exactly (1,1,1).
        transform.localScale = transform.localScale * 1.25f;
        red();
        mega = false;
        smoke.enableEmission = true;
        // This cancels any normal fuse timers, so litExplode cannot fire while the mega charge
        // waits for contact.
        CancelInvoke();
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        // Metal only sets off the bomb when the mega charge is armed; ordinary contact with a
        // brick sets off either kind.
        if(other.collider.gameObject.CompareTag("brick") || (lit == 2 && other.collider.gameObject.CompareTag("metal"))){
            if(lit == 1){
                explode();
            }else if(lit == 2){
                bigExplode();
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("brick")){
            if(lit == 1){
                explode();
            }else if(lit == 2){
                bigExplode();
            }
        }
    }
    private void red(){
        // The red warning is skipped while the rigidbody is kinematic.
        if(!ball.rigid.isKinematic){
            body.materials = new Material[] { redMat, whiteMat ,whiteMat};
        }
    }
    private void litExplode(){
        if(lit == 1){
            explode();
        }
    }
    private void superExplode(){
        if(lit == 2){
            bigExplode();
        }
    }
    private void explode(){
        sizzle.Stop();
        // When the level is not active, only the materials are restored; lit and the pending
        // timers are left as they are.
        if (LevelManager.instance.active)
        {
            body.materials = defaultBombyMaterial;
            CancelInvoke();
            unlit();
            myExplosion.transform.position = transform.position + new Vector3(0, 0, 0.2f);
            // The blast kicks the ball 20 units upward on top of its current velocity.
            ball.rigid.velocity += new Vector2(0, 20);
            exParticle.Emit(20);
            GameObject.Find("Camera").GetComponent<Shake>().shake(4,1);
            exAnim.Play();
            // Half the time one of boom[0] or boom[1] plays, since the integer Random.Range
            // excludes its upper bound; sound 6 always plays.
            if (Random.value > 0.5f)
            {
                AudioManager.instance.playSound(boom[Random.Range(0,2)]);
            }
            AudioManager.instance.playSound(6);
        }else{
            body.materials = defaultBombyMaterial;
        }
    }
	public bool Shoot(){
        return false;
    }
    private void bigExplode(){
        sizzle.Stop();
        if (LevelManager.instance.active)
        {
            unlit();
            transform.localScale = new Vector3(1, 1, 1);
            body.materials = defaultBombyMaterial;
            CancelInvoke();
            GameObject myExplosion2 = Instantiate(bigExplosion, transform.position + new Vector3(0, 0, 0.4f), Quaternion.identity) as GameObject;
            myExplosion2.GetComponent<Explosion>().ball = ball;
            myExplosion2.GetComponent<Explosion>().strength = 2;
            ball.rigid.velocity += new Vector2(0, 10);
            GameObject.Find("Camera").GetComponent<Shake>().shake(5, 3);
            AudioManager.instance.playSound(megaFX);
            AudioManager.instance.playSound(5);
            Destroy(myExplosion2, 2f);
            // lit is reset here directly because unlit does nothing while lit is 2.
            lit = 0;
        }else{
            body.materials = defaultBombyMaterial;
        }
    }
    private void unlit(){
        if(lit != 2){
            smoke.enableEmission = false;
            body.materials = defaultBombyMaterial;
            lit = 0;
            CancelInvoke();
        }
    }
}
