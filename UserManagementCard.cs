using System;

/// <summary>
/// A management card (card type 1) the user owns.
/// </summary>
[Serializable]
public class UserManagementCard : Card
{
	public UserManagementCard()
	{
	}
}
