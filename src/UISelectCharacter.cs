/*
 * Shows a child highlight image while this object is selected and hides it when it is deselected,
 * using the EventSystem select callbacks.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
class UISelectCharacter : MonoBehaviour, ISelectHandler, IDeselectHandler
{
    private Image selectImage;
    void Start()
    {
        // Selectの子オブジェクトから選択状態であることを示すオブジェクトを取得
        selectImage = transform.GetChild(0).GetComponent<Image>();
    }

    public void OnSelect(BaseEventData eventData)
    {
        // 選択状態である旨のオブジェクトを表示する
        if (selectImage != null)
        {
            // The null check covers events that arrive before Start has cached the image, or a
            // first child that has no Image.
            selectImage.enabled = true;
        }
    }

    public void OnDeselect(BaseEventData eventData)
    {
        // 選択状態を解除した時点で、選択状態であることを示すオブジェクトを非表示にする
        if (selectImage != null)
        {
            selectImage.enabled = false;
        }
    }
}
