using UnityEngine;

// The camera view button ("buttonView"): stateDown is latched on press by button_pro.
[System.Serializable]
public class tView : button_pro
{
}
