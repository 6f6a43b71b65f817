using System;

/// <summary>
/// A 2D vector: a point or direction on the court plane (x along the court, y across it, in feet)
/// or on the screen. It is a class, so callers keep instances as caches and change them in place.
/// </summary>
[System.Serializable]
public class Vector2D
{
	public float x;
	public float y;

	/// <summary>
	/// The shared origin; it is an object, so initializeGlobal makes it afresh in case a caller
	/// changed it in place.
	/// </summary>
	[System.NonSerialized]
	public static Vector2D ZERO = new Vector2D(0f, 0f);

	public Vector2D()
	{
	}

	public Vector2D(float p_x, float p_y)
	{
		x = p_x;
		y = p_y;
	}

	public static void initializeGlobal()
	{
		ZERO = new Vector2D(0f, 0f);
	}

	public virtual void set(double p_x, double p_y)
	{
		x = (float)p_x;
		y = (float)p_y;
	}

	public virtual void copy(Vector2D p_other)
	{
		x = p_other.x;
		y = p_other.y;
	}

	public virtual double length()
	{
		return Math.Sqrt(x * x + y * y);
	}

	/// <summary>
	/// A zero vector stays zero.
	/// </summary>
	public virtual void normalize()
	{
		double len = length();
		if (len > 0.0000001)
		{
			x = (float)(x / len);
			y = (float)(y / len);
		}
	}

	public virtual double dotProduct(Vector2D p_other)
	{
		return x * p_other.x + y * p_other.y;
	}

	/// <summary>
	/// 1 when p_other lies counter-clockwise of this vector (or on it), -1 when clockwise; the
	/// direction a rotation by a positive angle has to take toward it.
	/// </summary>
	public virtual int sign(Vector2D p_other)
	{
		return (y * p_other.x > x * p_other.y) ? -1 : 1;
	}

	/// <summary>
	/// Turns the vector a quarter turn counter-clockwise in place: (x, y) becomes (-y, x).
	/// </summary>
	public virtual void orthogonalize()
	{
		float oldX = x;
		x = -y;
		y = oldX;
	}

	/// <summary>
	/// Rotates in place by p_radians, counter-clockwise in a y-up space (clockwise on a y-down
	/// screen).
	/// </summary>
	public virtual void rotate(float p_radians)
	{
		double c = Math.Cos(p_radians);
		double s = Math.Sin(p_radians);
		float oldX = x;
		x = (float)(oldX * c - y * s);
		y = (float)(oldX * s + y * c);
	}

	public virtual double distanceSquaredTo(Vector2D p_other)
	{
		double dx = p_other.x - x;
		double dy = p_other.y - y;
		return dx * dx + dy * dy;
	}

	public virtual double distanceTo(Vector2D p_other)
	{
		return Math.Sqrt(distanceSquaredTo(p_other));
	}

	public override string ToString()
	{
		return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
	}
}
