/*
 * Gives UIManager a Singleton<UIManager> base; the class body is empty.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIManager : Singleton<UIManager>
{


}
