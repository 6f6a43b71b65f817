using System;

/// <summary>
/// Hands out the one service the game talks to, and names the status codes the server puts in
/// jsonResponse.statusCode.
/// </summary>
[System.Serializable]
public class ServiceLayer {
	public const int SERVER_SUCCESS = 0;
	public const int SERVER_ERROR = -1;	//HttpRequest looks for "statusCode":-1 in the raw text
	public const int SERVER_NO_COINS = 101;
	public const int SERVER_LACK_DIAMOND = 102;
	public const int SERVER_NO_ENERGY = 103;
	public const int SERVER_CARD_USED = 104;
	public const int SERVER_LEVEL_TOO_LOW = 105;
	public const int SERVER_LACK_VIP_LEVEL = 106;
	public const int SERVER_NO_BUY_ENERGY_TIME = 107;
	public const int SERVER_REVISION_ERROR = 108;
	public const int NO_ENOUGH_CARD_SPACE = 109;
	public const int VIP_LEVEL_NOT_ENOUGH = 110;
	public const int NO_MYSTERIOUS_CARD = 111;
	public const int IN_OTHER_LEAGUE = 112;
	public const int CAN_NOT_JOIN = 113;
	public const int RATING_ENOUGH = 114;
	public const int DIAMOND_ENOUGH = 115;
	
	private static BaseService s_service;
	
	public static BaseService getService() {
		if (null == s_service)
			s_service = new RemoteService(new Accessor());
		return s_service;
	}
}
