/// <summary>
/// The result screen, kept as a singleton. Create runs the base panel setup, then finds three
/// children by name ("Curr Score Container", "Continue Container" and "GIF Share Container Btn")
/// and creates each one; a missing child makes Find return null and the GetComponent call throw.
/// StartResultBeginState shows the panel and then the three parts. StartResultEndState hides the
/// panel with true, then hides the three parts.
/// </summary>
public class LORVOVIOResultPanel : LORVOVIOScenePanel
{
	protected static LORVOVIOResultPanel instance = null;

	public static LORVOVIOResultPanel Instance { get { return instance; } }

	private LORVOVIOResultCurrScoreContainer currScoreContainer;
	private LORVOVIOResultContinueContainer continueContainer;
	private LORVOVIOResultGIFShareContainerBtn gifShareContainerBtn;

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}

		instance = this;
	}

	void OnApplicationQuit()
	{
		instance = null;
	}

	public override void Create()
	{
		base.Create();

		currScoreContainer = transform.Find("Curr Score Container").GetComponent<LORVOVIOResultCurrScoreContainer>();
		currScoreContainer.Create();

		continueContainer = transform.Find("Continue Container").GetComponent<LORVOVIOResultContinueContainer>();
		continueContainer.Create();

		gifShareContainerBtn = transform.Find("GIF Share Container Btn").GetComponent<LORVOVIOResultGIFShareContainerBtn>();
		gifShareContainerBtn.Create();
	}

	public void StartResultBeginState()
	{
		Show();

		currScoreContainer.Show();
		continueContainer.Show();
		gifShareContainerBtn.Show();
	}

	public void StartResultEndState()
	{
		Hide(true);

		currScoreContainer.Hide();
		continueContainer.Hide();
		gifShareContainerBtn.Hide();
	}
}
