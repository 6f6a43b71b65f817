/*
 * Animates a trail of copies of one image that grow and slide toward a fixed front copy, looping
 * over a set cycle time. fromJSON reads the settings, then creates and sizes the copies; update
 * depends on that, since it indexes the copies and reads the front image. Each frame, update gives
 * every copy an evenly spaced phase, and setByPercent turns that phase into size, position and
 * multi value.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class UserCardAnimation : UIWindow 
{
	private int NUMBER_OF_CARDS =5;
	private double TIME_PER_CYCLE = 12;
	private double TIME_OFFSET;
	private double SCALE_SIZE;
	private double TAIL_LENGTH;
	private bool m_animatesLeft;
	private string m_assetLocation;
	private bool m_isAnimating;
	
	[System.NonSerialized]
	public static bool REVERSED;
	protected MultiAlphaImage m_frontImage;
	
	private Array m_images = new Array();
	
	private double m_time;
	public UserCardAnimation()	{
		TIME_OFFSET = TIME_PER_CYCLE/NUMBER_OF_CARDS;
		SCALE_SIZE = .8f;
		TAIL_LENGTH = 100;
		m_time = Time.time;
	}
	
	public override void update()
	{
		base.update();
		for(int i = 0; i < NUMBER_OF_CARDS; i++)
		{
			double t = Time.time;
			if(!m_isAnimating)
				t=1;

			MultiAlphaImage currentImage = m_images[i] as MultiAlphaImage;
			// With 5 copies over 12 seconds the offset is 2.4, so at time 13 copy 3 is at 1.0 +
			// 7.2 = 8.2 seconds, about 0.683 of the cycle. With animation off, t is fixed at 1 and
			// the trail stands still.
			double time = (t%TIME_OFFSET+i*TIME_OFFSET);
			double percent = time/TIME_PER_CYCLE;
			if( UserCardAnimation.REVERSED )
				percent = 1 - percent;
			setByPercent(percent, currentImage);
		
		}
		m_time = Time.time;
	}
	
	public virtual void setByPercent( double p_percent, MultiAlphaImage p_card )
	{
		double pSquared = p_percent;
		
		// With SCALE_SIZE .8 a copy grows from .2 of the front size at 0 to full size at 1, where
		// x reaches 0 in both directions and the copy covers the front image.
		double scale = SCALE_SIZE*pSquared+(1-SCALE_SIZE);
		p_card.width = (float)(scale*m_frontImage.width);
		float x;
		if(m_animatesLeft)
		{
			x=(float)(TAIL_LENGTH*pSquared*pSquared*pSquared+-TAIL_LENGTH);
			p_card.x = x;
		}
		else
		{
			x=(float)(-TAIL_LENGTH*pSquared*pSquared*pSquared+(TAIL_LENGTH+m_frontImage.width-p_card.width));
			p_card.x = x;
		}
		p_card.multi = (object)(pSquared*.45f+0);
		// Over the last 2 percent of the cycle the multi value drops from .45 toward 0, for
		// example to .225 at .99 when moving left.
		if(pSquared>.98f)
			if(m_animatesLeft)
				p_card.multi = (object)(.45f-(pSquared-.98f)*50*.45f);
			else
				p_card.multi = (object)(.4f-(pSquared-.98f)*50*.4f);
		p_card.height = (float)(scale*m_frontImage.height);
		p_card.y = (m_frontImage.height-p_card.height)*.45f;
	}
	public override void render()
	{	
		base.render();
	}

	public override void fromJSON( Hashtable p_obj, bool p_isChild )
	{
		base.fromJSON(p_obj, p_isChild);
		
		// Each key must be present, since a missing one makes ToString throw on null.
		NUMBER_OF_CARDS = UnityBuiltins.parseInt(p_obj["cards"].ToString());
		TIME_PER_CYCLE = UnityBuiltins.parseInt(p_obj["timePerCard"].ToString());
		TIME_OFFSET = TIME_PER_CYCLE/NUMBER_OF_CARDS;
		SCALE_SIZE = double.Parse(p_obj["tailScale"].ToString());
		TAIL_LENGTH = UnityBuiltins.parseInt(p_obj["tailLength"].ToString());
		m_animatesLeft = bool.Parse(p_obj["animatesLeft"].ToString());
		m_assetLocation = p_obj["image"].ToString();
		m_isAnimating = bool.Parse(p_obj["isAnimating"].ToString());
		
		createCards();
		
		int width = UnityBuiltins.parseInt(p_obj["width"].ToString());
		int height = UnityBuiltins.parseInt(p_obj["height"].ToString());
		
		for( int i=0; i < m_images.length; i++ )
		{
			MultiAlphaImage m_imageP = m_images[i] as MultiAlphaImage;
			m_imageP.width = width;
			m_imageP.height = height;
		}
		
		m_frontImage.width = width;
		m_frontImage.height = height;
	}
	
	void createCards()
	{
		for(int i = 0;i<NUMBER_OF_CARDS;i++)
		{
			MultiAlphaImage m_image = new MultiAlphaImage(UIElement.assetPath()+m_assetLocation);
			m_images.push(m_image);
			addElement(m_image);
		}
		MultiAlphaImage m_image2 = new MultiAlphaImage(UIElement.assetPath()+m_assetLocation);
		m_frontImage = m_image2;
		addElement(m_image2);
		m_frontImage.multi = .75f;
	}
	
	public override void dispose(bool p_deep)
	{
		base.dispose(p_deep);
		m_frontImage = null;
		m_images.Clear();
		m_images = null;
	}
}
