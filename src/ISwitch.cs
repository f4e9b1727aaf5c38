/*
 * Receiver of a PressSwitch: pressed, about to time out, timed out.
 */
public interface ISwitch
{
	void SwitchPressed();
	void SwitchWarning();
	void SwitchDone();
}
