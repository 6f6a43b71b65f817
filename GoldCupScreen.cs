/// <summary>
/// Window whose layout comes entirely from the GoldCupScreen UI data file.
/// </summary>
[System.Serializable]
public class GoldCupScreen : UIWindowWithBar
{
	
	public GoldCupScreen(Game p_game) :
		base(p_game)
	{
		parseFile("UIData/GoldCupScreen");
		name = "GoldCupScreen";
		this._setupLocal();
	}

	private void _setupLocal()
	{
	}
}
