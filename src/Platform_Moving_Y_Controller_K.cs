/*
 * Moves the assigned Platform along y to positionY over time seconds with the chosen ease,
 * repeating endlessly from its start point.
 */
using UnityEngine;
using DG.Tweening;

public class Platform_Moving_Y_Controller_K : MonoBehaviour
{
    [Header("Об'ект для взаимодействия")]
    public GameObject Platform;

    [Header("Скорость перемещения")]
    public float time;

    [Header("куда переместить по y")]
    public float positionY;

    [Header("Ease методы")]
    public Ease easyMethodTween;

    // Start is called before the first frame update
    void Start()
    {

        Platform.transform.DOMoveY(positionY, time).SetEase(easyMethodTween).SetLoops(-1);
    }
}
