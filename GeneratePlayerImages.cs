/*
 * UI container that calls generateImages from its constructor, which creates a PlayerCard and
 * steps through nested counters 0–75, 1–4 and 1–4.
 */
using System;
using UnityEngine;


[System.Serializable]
public class GeneratePlayerImages : UIContainer
{
	private string m_fileName;

	public GeneratePlayerImages() :
		base(true)
	{
		generateImages();
	}

	private void generateImages()
	{
		int i = default(int);
		int j = default(int);
		int k = default(int);
		PlayerCard _dataGenerator = new PlayerCard();
		//generate the 76 number
		for (i = 0; i <= 75; i++)
		{
			//the power up
			for (k = 1; k <= 4; k++)
			{
				//evolve
				for (j = 1; j <= 4; j++)
				{

				}
			}
		}
	}
}
