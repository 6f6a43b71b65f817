/*
 * Exercises the UI layer: a popup's texts, background and close callback; cell lookup by dotted
 * names in a parsed layout; docking against a parent's size; and tweens stepped by the engine
 * until they reach their target values.
 */
using System.Collections;
using Boo.Lang;
using UnityEngine;
using Xunit;

public class UITests
{
	[Fact]
	public void AScreenFromItsLayoutOnTheUILayerDrawsItsLabelsAndImagesAndATapOnItsButtonRunsTheCallback()
	{
		using (GameSession session = new GameSession())
		{
			session.waitFor(Localization.getString("TXT_BUTTON_LOGIN"));
			int closed = 0;
			ErrorPopup popup = session.game.getUI().addErrorPopup("Title text", "Message text");
			popup.addCloseFunction(new CallableDelegate(delegate(object[] p_args) { closed++; return null; }));
			session.host.wait(10);
			Assert.True(session.shows("Title text") && session.shows("Message text"), session.screen);
			Assert.True(session.shows("UIData/Popup/Popup_Background"), session.screen);

			// Tapping a label is no button press, so the callback count stays 0.
			session.tap("Message text");
			Assert.Equal(0, closed);
			Assert.True(session.shows("Message text"));

			session.tap(Localization.getString("TXT_BUTTON_CONFIRM"));
			Assert.Equal(1, closed);
			session.host.wait(1);
			Assert.False(session.shows("Message text"));
		}
	}

	[Fact]
	public void GetViewFindsTheCellsOfTablesAndListsByTheirDottedNames()
	{
		UIContainer store = new UIContainer();
		store.parseFile("UIData/StoreMain");

		// Names take one index or two comma-separated ones. categoryBtn.4 finds nothing and yields
		// null.
		Assert.IsType<UIRadioButton>(store.getView("categoryBtn.2"));
		Assert.IsType<UILabel>(store.getView("categoryLabel.3"));
		Assert.Null(store.getView("categoryBtn.4"));
		Assert.IsType<UIButton>(store.getView("itemRoot.0,0"));
		Assert.IsType<UILabel>(store.getView("lockLevel.1,0"));
		Assert.NotSame(store.getView("cost.0,0"), store.getView("cost.1,0"));
	}

	[Fact]
	public void DockingPlacesAChildInItsParentAndTweensEndOnTheirValues()
	{
		UIContainer parent = new UIContainer();
		parent.width = 400;
		parent.height = 300;
		UIContainer child = new UIContainer();
		child.width = 100;
		child.height = 50;
		parent.addElement(child);
		child.dock = "BR";
		// BR gives 400-100=300 and 300-50=250; C gives half of each: 150 and 125.
		Assert.Equal(new Vector2(300, 250), new Vector2(child.x, child.y));
		child.dock = "C";
		Assert.Equal(new Vector2(150, 125), new Vector2(child.x, child.y));
		// SCX scales the child to the parent's width, so 800 becomes 400, a factor of 0.5, and the
		// height of 50 becomes 25.
		child.width = 800;
		child.dock = "SCX";
		Assert.Equal(new Vector2(400, 25), new Vector2(child.width, child.height));
		Assert.Equal(0, child.x);

		int done = 0;
		child.tweenTo(0.5f, 0.1f, new UnityScript.Lang.Array(new object[] {
			new Hash { { "target", TargetVar.X }, { "value", 37f } },
			new Hash { { "target", TargetVar.alpha }, { "value", 0.25f } } }),
			new CallableDelegate(delegate(object[] p_args) { done++; return null; }), (int)TweenStyle.QuadOut);
		// Forty 0.1 s steps cover 4 s, far past the 0.6 s the tween's times add up to.
		for (int i = 0; i < 40; i++)
		{
			Engine.step(0.1f);
			child.update();
		}
		Assert.Equal(37f, child.x);
		Assert.Equal(0.25f, child.alpha);
		Assert.Equal(1, done);
	}
}
