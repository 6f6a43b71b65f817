/// <summary>
/// A method with no arguments to call when something ends, such as a swipe out.
/// </summary>
public delegate void Callback();
