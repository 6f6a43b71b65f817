/*
 * Shows a notice backdrop that opens a web view over the area of the test view. The screen closes
 * on a backdrop click, or when the static s_noticeIsClosed flag is set. Both static flags are
 * shared by every instance: s_isFirstShow lets the web view open only once, and update checks
 * s_noticeIsClosed every frame.
 */
using System;
using Boo.Lang;

[Serializable]
public class NoticeScreen : UIWindow
{
	[NonSerialized]
	public static bool s_isFirstShow = true;
	[NonSerialized]
	public static bool s_noticeIsClosed = false;
	
	private Game m_game;
	
	public NoticeScreen (Game p_game):base()
	{
		
		m_game = p_game;
		
		this.parseFile ("UIData/NoticeScreen");
		name = "NoticeScreen";
		
		_setupLocal();
		
	}
	
	private void _setupLocal ()
	{
		UIButton alphaBG = getView("alphaBG") as UIButton;
		alphaBG.addClickCallback( new ClickCallable(dispose) );
		
		UIImage noticeBG = getView("noticeBG") as UIImage;
		if(NoticeScreen.s_isFirstShow && null != noticeBG)
		{
			NoticeScreen.s_isFirstShow = false;
			
			UIImage test = getView("test") as UIImage;

			// The rectangle is the test view's real bounds, with x shifted by UIElement.s_fixedX.
			int x = (int)(test.realX+UIElement.s_fixedX );
			int yy = (int)(test.realY);
			int w = (int)(test.realWidth );
			int h = (int)(test.realHeight);
			WebViewCore.openNotice(x,yy,w,h);
		}
	}
	
	public override void update (){
		base.update();
		if(NoticeScreen.s_noticeIsClosed)
		{
			// The flag is reset before dispose; if it stayed set, the next NoticeScreen's first
			// update would close that screen at once.
			NoticeScreen.s_noticeIsClosed = false;
			dispose();
		}
	}
	
	public override void dispose ()
	{
		base.dispose();
		m_game = null;
	}
}
