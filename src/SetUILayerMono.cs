/*
 * Sets the sorting order on the listed canvases and particle effects. An idx of -1 changes every
 * entry, and any other idx changes only that one entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SetUILayerMono : MonoBehaviour {
    public List<Canvas> canvasList;
    public List<ParticleSystem> effList;

    public void SetCanvasLayer(int layer, int idx = -1) {
        // An idx at or past the list size logs an error and changes nothing; with 3 canvases, idx
        // 3 is refused.
        if (canvasList.Count <= idx) {
            Debug.LogError($"  {gameObject.name}   SetCanvasLayer=>SetCanvasLayer   canvasList.Count is {canvasList.Count}    idx: {idx} is error  ");
            return;
        }
        if (idx == -1) {
            for (int i = 0; i < canvasList.Count; i++) {
                canvasList[i].sortingOrder = layer;
            }
        } else {
            canvasList[idx].sortingOrder = layer;
        }

    }
    public void SetEffLayer(int layer, int idx = -1) {
        if (effList.Count <= idx) {
            Debug.LogError($"  {gameObject.name}   SetCanvasLayer=>SetEffLayer    effList.Count is {effList.Count}    idx: {idx} is error  ");
            return;
        }

        if (idx == -1) {
            for (int i = 0; i < effList.Count; i++) {
                // Each particle system's layer is applied through Utils.SetEffectLayer rather than
                // set directly here.
                Utils.SetEffectLayer(effList[i], layer);
            }
        } else {
            Utils.SetEffectLayer(effList[idx], layer);
        }
    }
}
