/*
 * Shows a highlight image, the object's second child, while this button holds UI selection, and
 * hides it on deselection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UISelectButton : MonoBehaviour,  ISelectHandler, IDeselectHandler{
    private Image selectImage;



    private void Start(){
        selectImage = transform.GetChild(1).GetComponent<Image>();
    }

    public void OnSelect(BaseEventData eventData){
        selectImage.enabled = true;
    }

    // When the agent is deselected
    public void OnDeselect(BaseEventData eventData){
        selectImage.enabled = false;
    }
}
