/*
 * Exposes a close delay, ten seconds by default and editable in the Inspector, with load and hide
 * entry points.
 */
using UnityEngine;

using Assets.Scripts.Attributes;
using Assets.Scripts;

public class InterstitialAds : MonoBehaviour
{
    [SerializeField]
    private int secondsToClose = 10;

    private void Start()
    {
    }

    private void Update()
    {

    }

    public void loadAd()
    {
    }

    public void hideAd()
    {
    }
}
