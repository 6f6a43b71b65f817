/*
 * Pairs an outline colour with a thickness. The one-argument constructor defaults the weight to 1.
 */
using System;
using UnityEngine;
[Serializable]
public class StrokeInfo
{
	
public Color color;

public float weight;

public StrokeInfo(Color p_color, float p_weight)
{
color = p_color;
weight = p_weight;
}

public StrokeInfo(Color p_color) : this(p_color, 1.0f)
{
}
}
