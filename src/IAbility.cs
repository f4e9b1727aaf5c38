/*
 * A smashy's power. Activate runs on each bounce, SuperActivate when a centre bounce charges the
 * super, and Shoot on a tap (true when something was fired).
 */
public interface IAbility
{
	void Activate();
	void SuperActivate();
	bool Shoot();
}
