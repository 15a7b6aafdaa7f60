using UnityEngine;

/// <summary>
/// Callback signatures for the social-network wrapper. Each delegate receives one result value of
/// the type its name gives.
/// </summary>
public delegate void StringCallback(string response);
public delegate void IntegerCallback(int response);
public delegate void IntegerArrayCallback(int[] response);
public delegate void StringArrayCallback(string[] response);
/// <summary>
/// The flag reports whether the request succeeded.
/// </summary>
public delegate void BoolCallback(bool success);
public delegate void DoubleCallback(double response);
public delegate void TextureCallback(Texture2D texture);
public delegate void UserCallback(FOGUser user);

/// <summary>
/// Receives the parsed JSON payload of a response.
/// </summary>
public delegate void JSONCallback(JSONObject data);
public delegate void ScoresCallback(FOGScore[] scores);

/// <summary>
/// Posible values for Factbook API Mode
/// </summary>
public enum APIMode
{
    /// <summary>
    /// Sandbox mode
    /// </summary>
	Sandbox, 
    /// <summary>
    /// Dev mode
    /// </summary>    
	Dev, 
    /// <summary>
    /// Alpha mode
    /// </summary>
    Alpha, 
    /// <summary>
    /// Beta mode
    /// </summary>
    Beta, 
    /// <summary>
    /// Live mode
    /// </summary>
    Live, 
}
