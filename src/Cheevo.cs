/// <summary>
/// Plain data record for an achievement: index, group, name, description, value, requirement and
/// progress. The five-argument constructor sets group to 0, and neither constructor sets progress,
/// so it starts at 0.
/// </summary>
public class Cheevo
{
	public int index;

	public int group;

	public string name;

	public string description;

	public int value;

	public int requirement;

	public int progress;

	public Cheevo (int index, string name, string description, int value, int requirement)
	{
		this.index = index;
		this.group = 0;
		this.name = name;
		this.description = description;
		this.value = value;
		this.requirement = requirement;
	}

	public Cheevo (int index,int group, string name, string description, int value, int requirement)
    {
        this.index = index;
        this.group = group;
        this.name = name;
        this.description = description;
        this.value = value;
        this.requirement = requirement;
    }
}
