/*
 * Toggles the action category panel between shown and hidden on each categorySwitch call, with
 * isVisible tracking the state and starting true.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISwitch : MonoBehaviour{
    private bool isVisible = true;
    private GameObject category;



    private void Start(){
        category = GameObject.Find("UI/SelectAction/Category");
    }

    void categorySwitch() {
        if(isVisible){
            category.SetActive(false);
            isVisible = !isVisible;
        }else{
            category.SetActive(true);
            isVisible = !isVisible;
        }
    }
}
