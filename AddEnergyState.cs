/*
 * Requests an energy top-up for the current user when the state is entered. Once the server's
 * reply reports success, it moves the controller on to whatever state was connected to ADD_ENERGY.
 * The reply callback writes m_status and update polls it each frame.
 */
using System;
using System.Collections;
using UnityEngine;
using MiniJSON;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class AddEnergyState : GameState
{
	private Game m_game;
	/// <summary>
	/// Holds the status code parsed from the server reply. It starts at -1, so update does nothing
	/// until a reply arrives.
	/// </summary>
	private int m_status;
	
	public AddEnergyState()
	{
		m_status = -1;
	}

	
	public override void enter(GameController p_gameController)
	{
		base.enter(p_gameController);
		// Reset on every entry so that a success code from an earlier visit cannot trigger an
		// immediate transition.
		m_status = -1;
		m_game = p_gameController.game;
	
		Hashtable apidata = new Hashtable();
		apidata["userId"] = m_game.user.userId;

		ServiceLayer.getService().addEnergy(apidata, parseResponse);
	}

	public override void update(GameController p_gameController, int p_time)
	{
		base.update(p_gameController, p_time);
		
		if(m_status == ServiceLayer.SERVER_SUCCESS)
		{
			// takeState clears the link as it reads it, so the transition fires once per connect.
			// Later frames get null and stay here.
			string p_nextState = p_gameController.takeState(GameState.ADD_ENERGY);
			if(null != p_nextState)
				p_gameController.changeState(p_nextState);
		}
	}

	public override void exit(GameController p_gameController)
	{
		base.exit(p_gameController);
	}
	
	private void parseResponse(string p_string)
	{
		Hashtable json = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
		Hashtable jsonResponse = json["jsonResponse"] as Hashtable;

		int status = -1;
		int energy = 0;
		
		if(null != jsonResponse)
		{
			if(null != jsonResponse["response"])	
			{				
				User user = m_game.user;
				energy = (int)UnityBuiltins.parseInt(jsonResponse["response"].ToString());
				// Only a changed value counts as a refill. For example, a reply of 25 with current
				// 20 sets 25 and lowers clockResets by one, while a reply of 20 changes neither.
				if(energy != user.currEnergy)
				{
					user.setCurrEnergy(energy);
					user.clockResets--;
				}
				
			    UILayer currUI = m_game.getUI();
               	EnergyRefillPopup popup = currUI.findOverScreenByName("energyRefillRoot") as EnergyRefillPopup;
           		if (null != popup)
           		{
					popup.refreshNumbers();						
           		}
			}
				
			if(null != jsonResponse["statusCode"])
				status = (int)UnityBuiltins.parseInt(jsonResponse["statusCode"].ToString());
		}
		
		// Stays -1 when jsonResponse or statusCode is absent, so update will not advance.
		m_status = status;

	}
}
