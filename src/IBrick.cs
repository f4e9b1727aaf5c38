/*
 * A brick with its own rule for being hit. DestroyBrick hands it every hit, with the strength
 * of the hit (the ball's special, or an explosion's strength).
 */
public interface IBrick
{
	void Collide(Ball b, int special);
}
