/// <summary>
/// One action tag of a player: its action name (text), whether it is offered (visible), its success
/// rate as a fraction with the boosts added, and its open animation.
/// </summary>
[System.Serializable]
public class Button
{
	public const string NO_TEXT = "";
	public const string PASS = "PASS";
	public const string SHOOT = "SHOOT";
	public const string SHOOT_THREE = "SHOOT_THREE";
	public const string LAYUP = "LAYUP";
	public const string DUNK = "DUNK";
	public const string FADEAWAY = "FADEAWAY";
	public const string HOOKSHOT = "HOOKSHOT";
	public const string HAIL_MARY = "HAIL_MARY";
	public const string HOLD = "HOLD";
	public const string ONE_HANDED_PASS = "ONE_HANDED_PASS";
	public const string DRIVE = "DRIVE";
	public const string POST = "POST";
	public const string FAST_BREAK = "FAST_BREAK";
	public const string FAKE_SHOT = "FAKE_SHOT";
	public const string ALLEYOOP = "ALLEYOOP";
	public const string KICKOUT = "KICKOUT";
	public const string GIVE_AND_GO = "GIVE_AND_GO";
	public const string PICK = "PICK";
	public const string STEAL = "STEAL";
	public const string BLOCK = "BLOCK";
	public const string DEFEND = "DEFEND";
	public const string DOUBLE_UP = "DOUBLE_UP";
	public const string CHEAT = "CHEAT";

	/// <summary>Ticks a tag takes to slide open.</summary>
	[System.NonSerialized]
	private static double OPEN_TICKS = 8;

	public string text;
	public bool visible;
	public bool pressed;
	/// <summary>Rate without boosts, from ProbabilityCalculator.</summary>
	public double baseRate;
	/// <summary>Percentage points added by boosts this decision; 10 per boost.</summary>
	public double boostPercent;
	/// <summary>0 closed to 1 fully open.</summary>
	public float animationPercent;
	/// <summary>True while the tag is still opening, so it is drawn even outside bullet time.</summary>
	public bool canAnimate;
	/// <summary>Rotation used when the tag is drawn outside bullet time.</summary>
	public double angle;

	public Button()
	{
		hide();
	}

	public virtual double successRate
	{
		get
		{
			double rate = baseRate + boostPercent / 100.0;
			return rate > 1.0 ? 1.0 : rate;
		}
	}

	public virtual void show(string p_text, double p_baseRate, double p_angle)
	{
		text = p_text;
		baseRate = p_baseRate;
		angle = p_angle;
		visible = true;
		pressed = false;
		boostPercent = 0;
		animationPercent = 0;
		canAnimate = true;
	}

	public virtual void hide()
	{
		text = NO_TEXT;
		visible = false;
		pressed = false;
		boostPercent = 0;
		animationPercent = 0;
		canAnimate = false;
		baseRate = 0;
	}

	public virtual void update(double p_alpha)
	{
		if (!visible)
		{
			canAnimate = false;
			return;
		}
		animationPercent += (float)(p_alpha / OPEN_TICKS);
		if (animationPercent >= 1)
		{
			animationPercent = 1;
		}
		canAnimate = animationPercent < 1;
	}
}
