/*
 * Shows the chosen character's look when the object starts, either by enabling one of several
 * objects or by replacing one material slot, both picked by GameConstants.activeCharacter minus
 * one.
 */
using UnityEngine;

public class LoadPlayer : MonoBehaviour {
    public bool isMaterial;
    public int MaterialLayerNumber;
    public Material[] materialToRender;

    public GameObject[] objectsToRender;

    public void loadObject() {
        for( int i=0 ;i < objectsToRender.Length; i++ ) {
            objectsToRender[i].gameObject.SetActive(false);
        }
        objectsToRender[ GameConstants.activeCharacter-1 ].gameObject.SetActive(true);
    }

    public void loadMaterial() {
        // The materials property returns a copy of the array, so the edited array has to be
        // assigned back.
        Material[] temp = gameObject.GetComponent<MeshRenderer>().materials;

        temp[MaterialLayerNumber] = materialToRender[GameConstants.activeCharacter-1];
        gameObject.GetComponent<MeshRenderer>().materials = temp;
    }

    void Start() {
        Debug.Log("Start:character: "+GameConstants.activeCharacter);
        if (isMaterial){
            loadMaterial();
        } else {
            loadObject();
        }
    }
}
