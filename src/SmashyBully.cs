/*
 * Makes the ball a charging bull. A normal Activate loads a charge in SmashyTouchEvent.loaded, and
 * Shoot spends it on rocket, which steers the ball toward the touch point for about 0.25 s with a
 * trigger collider so it passes through bricks. The super path runs madBull instead: it fades in a
 * red overlay, makes eight random 55-speed dashes and fades out. Rigidbody drag also acts as a
 * signal: while zoomin is false, Update treats any drag above 1 as a charge that has ended, clears
 * it and calls finish after 0.5 s. The static achievement flag stays true until a charge is fired.
 */
using UnityEngine;

public class SmashyBully : MonoBehaviour, IAbility {
    public AudioClip[] charge;
    public AudioClip megaFX;
    bool mega;
    public Ball ball;
    public CircleCollider2D collide;
    bool zoomin;
    public SpriteRenderer red;
    private void Start()
    {
        achievement = true;
    }
    private void Update()
    {
        // rocket and madBull set zoomin before they raise the drag, so this reset only runs after
        // they end; for example, the drag of 30 or 10 left behind is cleared here.
        if(ball.rigid.drag > 1 && !zoomin){
            ball.rigid.drag = 0;
            Invoke("finish", 0.5f);
        }
    }
    public void Activate()
    {
        if (mega)
        {
            AudioManager.instance.playSound(megaFX);
            mega = false;
            SmashyTouchEvent.loaded = false;
            ball.superEnd();
            // special 2 together with lava immunity and brick penetration lasts until madBull
            // calls finish and turns penetration off again.
            ball.special = 2;
            ball.lavaImmune = true;
            GameplayManager.instance.smashyPenetrate(true);
            StartCoroutine(madBull());
        }
        else
        {
            aura.SetTrigger("idle");
            SmashyTouchEvent.loaded = true;
        }
    }
    public void SuperActivate()
    {
        mega = true;
    }
    public bool Shoot()
    {
        if (SmashyTouchEvent.loaded)
        {
            achievement = false;
            AudioManager.instance.playSound(charge[Random.Range(0,charge.Length)]);
            aura.SetTrigger("blast");
            ball.special = 1;
            flameemitter.enableEmission = true;
            flameanimator.SetTrigger("start");
            // StartCoroutine runs rocket up to its first yield right away, so zoomin is already
            // true before the drag is set to 8 below.
            StartCoroutine(rocket(ball.touch_event.v2));
            collide.isTrigger = true;
            ball.rigid.drag = 8;
            SmashyTouchEvent.loaded = false;
            return true;
        }
        return false;
    }
    System.Collections.IEnumerator rocket(Vector3 touch_event){
        zoomin = true;
        // The original direction is captured before any reversal, so aim always lerps from the
        // heading the ball had before the charge.
        Vector3 current = ball.rigid.velocity.normalized;
        ball.rigid.velocity = ball.rigid.velocity/3;
        ball.rigid.gravityScale = 0;
        float i = 0.5f;
        Vector3 dest2 = (touch_event - transform.position).normalized;
        // The sum of two unit vectors is shorter than 1 only when they are more than 120° apart;
        // in that case the ball is turned around and pushed harder, with 1000 instead of 650.
        bool negative = ((Vector2)dest2 + ball.rigid.velocity.normalized).magnitude < 1;
        float mult = 650;
        if (negative)
        {
            ball.rigid.velocity = -ball.rigid.velocity;
            mult = 1000;
        }
        // i runs from 0.5 to 1 at twice the frame time, so the steering lasts about 0.25 s.
        while (i < 1f && LevelManager.instance.active)
        {
            // finish sets special to 0, so this brake of drag 30 with gravity restored runs only
            // once, near the end of the steering.
            if(i > 0.825f && ball.special > 0)
            {
                ball.rigid.drag = 30;
                ball.resetGravity();
                finish();
            }
            i += Time.deltaTime*2;
            Vector3 dest = (touch_event - transform.position).normalized;
            print(negative);
            Vector3 aim = Vector3.Lerp(current, dest, i);
            // The push fades out through (2 - 2i): at i = 0.5 and 60 fps it adds about 650 / 60 ≈
            // 10.8 per frame, and at i = 1 it adds nothing.
            ball.rigid.velocity += (Vector2)aim * Time.deltaTime * mult * (2-i*2);
            yield return null;
        }
        zoomin = false;
    }
    private void finish(){
        ball.lavaImmune = false;
        ball.special = 0;
        collide.isTrigger = false;
        flameemitter.enableEmission = false;
        flameanimator.SetTrigger("end");
    }
    public Animator flameanimator;
    public ParticleSystem flameemitter;
    public Animator aura;

    public static bool achievement;

    private void OnCollisionStay2D(Collision2D other)
    {
        if(other.gameObject.CompareTag("brick")){
            // The DestroyBrick looked up here is the one on this same object, not on the brick
            // that was touched.
            DestroyBrick db = GetComponent<DestroyBrick>();
            if(db != null){
                db.explode(ball,1);
            }
        }
    }
    private void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("brick"))
        {
            DestroyBrick db = GetComponent<DestroyBrick>();
            if (db != null)
            {
                db.explode(ball,1);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D other){
        if(other.CompareTag("brick")){
            ToughBrick tb = other.gameObject.GetComponent<ToughBrick>();
            if(tb == null){
                // Passing through a plain brick keeps 94% of the velocity, while a tough brick
                // cuts it to 10% and is destroyed by superDie.
                ball.rigid.velocity = ball.rigid.velocity * 0.94f;
            }
            else{
                ball.rigid.velocity = ball.rigid.velocity * 0.1f;
                tb.superDie();
            }
        }
    }
    System.Collections.IEnumerator madBull(){
        Shake.instance.shake(3,0.5f);
        red.enabled = true;
        zoomin = true;
        for (int i = 0; i < 10; i++)
        {
            // The overlay alpha rises from 0 to 1 over ten frames; the loop further down lowers it
            // the same way.
            red.color = new Color(1, 0, 0, i / 9f);
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);

        flameemitter.enableEmission = true;
        flameanimator.SetTrigger("start");
        ball.rigid.drag = 10;
        collide.isTrigger = true;
        for (int i = 0; i < 8; i++)
        {
            AudioManager.instance.playSound(charge[Random.Range(0, charge.Length)]);
            // Each dash points in a random direction at 55 with an extra 10 upward; below y = 0
            // the vertical part is forced upward.
            ball.rigid.velocity = Random.insideUnitCircle.normalized * 55 + new Vector2(0,10);
            if(transform.position.y < 0)
            {
                ball.rigid.velocity = new Vector2(ball.rigid.velocity.x, Mathf.Abs(ball.rigid.velocity.y));
            }
            yield return new WaitForSeconds(0.2f);
        }
        for (int i = 9; i >= 0; i--)
        {
            red.color = new Color(1, 0, 0, i / 9f);
            yield return null;
        }
        zoomin = false;
        finish();
        red.enabled = false;
        GameplayManager.instance.smashyPenetrate(false);
    }
}
