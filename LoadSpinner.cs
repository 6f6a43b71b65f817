/*
 * Window that loads the spinner layout and names itself LoadSpinner.
 */
using System;

[Serializable]
public class LoadSpinner : UIWindow
{
	public LoadSpinner(Game p_game) 
    {
		parseFile("UIData/LoadSpinner");
        name = "LoadSpinner";
	}

}
