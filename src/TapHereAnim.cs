/*
 * On enable, sets full opacity and starts a looping ping-pong fade tween named tapFader after 0.25
 * s; disabling stops that tween.
 */
using UnityEngine;

public class TapHereAnim : MonoBehaviour {

    void OnEnable()
    {
        Color col = gameObject.GetComponent<Renderer>().material.color;
        col.a = 1f;
        gameObject.GetComponent<Renderer>().material.color = col;

        iTween.FadeTo(gameObject, iTween.Hash("name", "tapFader", "alpha", 1f, "delay", .25f, "amount", .1f, "time", .5f, "loopType", iTween.LoopType.pingPong));

    }

    void OnDisable()
    {
        // Stops this object's "tapFader" tween only.
        iTween.StopByName(gameObject, "tapFader");

    }

}
