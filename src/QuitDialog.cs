/*
 * Declares an empty class, QuitDialog, with no fields, methods or behavior.
 */
using UnityEngine;
using TalriNix.SDK.Tools;


public class QuitDialog {   
}// cls
