using UnityEngine;

/// <summary>
/// A sale offer on the HUD: UpdateSaleState shows it only while an event sale runs (the same
/// rule as the HUD's sale button: past level 1, inside an event sale window).
/// </summary>
public class eSaleOffer : MonoBehaviour
{
    public void UpdateSaleState()
    {
        NGUITools.SetActive(gameObject, cMasterPrefs.Instance.Level > 1 && cEventsManager.IsEventSaleValid());
    }
}
