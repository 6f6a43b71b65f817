/*
 * Asks the server whether a store purchase may go ahead. enter sends checkBuyItem with the
 * purchase fields from BaseService.apiData plus unlock = 1, and onCallFinish turns a successful
 * reply into a CheckBuyItemVo. update switches to BUY_ITEM once that object's status is 1. apiData
 * is not modified here, so the purchase state can read the same fields.
 */
using System.Collections;

[System.Serializable]
public class CheckBuyItemState : GameAPIState
{
    private int m_status;
    private Game m_game;
    private CheckBuyItemVo m_unlock;

    public CheckBuyItemState()
    {

    }

    public override void enter(GameController p_gameController)
    {
        base.enter(p_gameController);

        m_game = p_gameController.game;

        // Placeholder status; update stays idle until the reply overwrites it.
        m_status = 999999;

        m_waitTime = 0;
        m_preventClick = true;

        Hashtable parameters = new Hashtable();
        parameters["userId"] = m_game.user.userId;
        parameters["type"] = BaseService.apiData["type"].ToString();
        parameters["storeItemId"] = int.Parse(BaseService.apiData["storeItemId"].ToString());
        if(BaseService.apiData["otoId"] != null) parameters["otoId"] = BaseService.apiData["otoId"];
        // unlock = 1 is the one field here that BuyItemState does not send.
        parameters["unlock"] = 1;

        ServiceLayer.getService().checkBuyItem(parameters, new ApiCallback<string>(onCallFinish));
    }

    public override void update(GameController p_gameController, int p_time)
    {
        base.update(p_gameController, p_time);
        if(m_status == ServiceLayer.SERVER_SUCCESS)
        {
        	if(m_loadScreen != null) m_loadScreen.dispose();
        	
            // A successful reply whose vo status is not 1 leaves the state idle.
            if(m_unlock != null && m_unlock.status == 1)
            {
            	p_gameController.changeState(GameState.BUY_ITEM);
            }
        }
    }

    public override void exit(GameController p_gameController)
    {
        base.exit(p_gameController);

        m_game = null;
        m_unlock = null;
    }

    private void onCallFinish(string p_string)
    {
        Hashtable jsonObj = MiniJSON.MiniJSON.jsonDecode(p_string) as Hashtable;
        Hashtable jsonResponse = jsonObj["jsonResponse"] as Hashtable;
        Hashtable response = jsonResponse["response"] as Hashtable;
        int status = int.Parse(jsonResponse["statusCode"].ToString());

        m_status = status;

        if(status == ServiceLayer.SERVER_SUCCESS)
        {
            Hashtable info = null;
            // The vo may come nested under checkBuyItemVo or as the response table itself.
            if(response["checkBuyItemVo"] != null)
                info = response["checkBuyItemVo"] as Hashtable;
            else
                info = response;
            CheckBuyItemVo vo = new CheckBuyItemVo();
            vo.deserialize(info);
            m_unlock = vo;
        }
        
    }
}
