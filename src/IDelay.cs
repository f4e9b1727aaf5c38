/*
 * Something that waits for the level to start before it begins.
 */
public interface IDelay
{
	void Begin();
}
