/*
 * Plain data holder pairing a button texture with its URL and a visibility flag.
 */
using UnityEngine;

public class ShopButton {

	public Texture buttonTex;
	public string buttonURL;
    public bool showButton;

	public ShopButton(Texture tex, string url, bool enabled)
	{
		this.buttonTex = tex;
		this.buttonURL = url;
        this.showButton = enabled;
	}
}
