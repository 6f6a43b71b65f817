using System;
using SmartFoxClientAPI;

[Serializable]
public class LoadSpinner : UIWindow
{
	/// <summary>
	/// Window built only from its UI layout file; the game argument is not kept.
	/// </summary>
	public LoadSpinner(c p_game) 
    {
		parseFile("UIData/LoadSpinner");
        name = "LoadSpinner";
	}

}
