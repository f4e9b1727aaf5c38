/*
 * Sets the ball on fire. Activate scales the velocity by FireVelocityMultiplier, and only if the
 * result is at least 10 does the collider become a trigger, so the ball passes through bricks and
 * breaks them. Each plain brick slows the ball and a tough brick ends the effect, and Update ends
 * it once the speed drops below 10. The super version fixes the speed at 40, enlarges the collider
 * to 0.31 and turns on lava immunity and penetration. The collider radius doubles as the mode
 * flag: slowdown on brick entry only applies at the normal 0.15 radius.
 */
using UnityEngine;

public class SmashyFire : MonoBehaviour, IAbility {
    private Ball ball;
    public float FireVelocityMultiplier;
    bool flameset;
    bool mega;
    public GameObject flame;
    [HideInInspector]
    public Animator flameanimator;
    CircleCollider2D collide;
    public ParticleSystem flameemitter;
    public AudioClip ouchFX1;
    public AudioClip ouchFX2;
    public AudioClip megaFX;
    void Start () {
        ball = GetComponent<Ball>();
        flame.transform.localPosition = Vector3.zero;
        flameanimator = flame.GetComponent<Animator>();
        // The flame size is 1.2 normally and 1.8 in mega mode; deActivate puts it back to 1.2.
        flameemitter.startSize = 1.2f;
    }
    private void Update()
    {
        if (ball.myCollider.isTrigger)
        {
            // For example, a ball entering at 20 is slowed by 0.88 per brick to 17.6, 15.5, 13.6,
            // 12.0, 10.5 and 9.3, so it is put out after six bricks.
            if(ball.rigid.velocity.magnitude < 10){
                deActivate();
            }
        }
    }
    public bool Shoot(){
        return false;
    }
    public void Activate()
    {
        if(mega){
            megaGo();
            ball.superEnd();
        }
        else{
            ball.rigid.velocity = ball.rigid.velocity * FireVelocityMultiplier;
            // If the multiplied speed stays below 10, nothing is lit and the ball only changes
            // speed.
            if (ball.rigid.velocity.magnitude >= 10)
            {
                flameemitter.enableEmission = true;
                flameanimator.SetTrigger("start");
                AudioManager.instance.playSound(7);
                ball.myCollider.isTrigger = true;
                ball.special = 1;
            }
        }
    }
    public void SuperActivate(){
        mega = true;
    }
    public void megaGo(){
        mega = false;
        ball.rigid.velocity = ball.rigid.velocity.normalized * 40;
        flameemitter.enableEmission = true;
        flameanimator.SetTrigger("start");
        flameemitter.startSize = 1.8f;
        AudioManager.instance.playSound(4);
        AudioManager.instance.playSound(megaFX);
        Shake.instance.shake(3,3);
        ball.myCollider.isTrigger = true;
        // The larger radius makes OnTriggerEnter2D skip its slowdown, so the mega ball keeps its
        // 40 until deActivate.
        ball.myCollider.radius = 0.31f;
        ball.lavaImmune = true;
        ball.special = 2;
        GameplayManager.instance.smashyPenetrate(true);
    }
    public void deActivate(){
        GameplayManager.instance.smashyPenetrate(false);
        ball.myCollider.isTrigger = false;
        flameemitter.enableEmission = false;
        flameanimator.SetTrigger("end");
        ball.myCollider.radius = 0.15f;
        flameemitter.startSize = 1.2f;
        ball.lavaImmune = false;
        ball.special = 0;
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("brick")){
            DestroyBrick db = other.GetComponent<DestroyBrick>();
            if(db != null){
                db.explode(ball,1);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // The ouch sound only plays above speed 15; a tough brick halves the speed and ends the
        // fire before it is destroyed.
        if(other.CompareTag("brick") && ball.myCollider.radius <= 0.15f){
            if(ball.rigid.velocity.magnitude > 15){
                pain();
            }
            ToughBrick tb = other.gameObject.GetComponent<ToughBrick>();
            if(tb == null){
                ball.rigid.velocity = ball.rigid.velocity * 0.88f;
            }
            else{
                ball.rigid.velocity = ball.rigid.velocity * 0.5f;
                deActivate();
                tb.superDie();
            }
        }
    }
    private void pain(){
        // i runs from 0 to 4: 0 or 1 plays the first sound (40%), 2 plays the second (20%), and 3
        // or 4 stay silent.
        int i = Random.Range(0, 5);
        if(i < 2){
            AudioManager.instance.playSound(ouchFX1);
        }else if(i == 2){
            AudioManager.instance.playSound(ouchFX2);
        }
    }
}
