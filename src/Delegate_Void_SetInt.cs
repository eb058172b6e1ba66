/// <summary>
/// A callback that takes one int argument and returns nothing.
/// </summary>
public delegate void Delegate_Void_SetInt(int _n);
