/*
 * If isRotate is set, turns the assigned Platform one full circle around z every time seconds,
 * forever. RightRotate picks -360, which is clockwise on screen, and FastBeyond360 lets the tween
 * go past a full turn.
 */
using UnityEngine;
using DG.Tweening;

public class Platform_Rotate_Controller_K : MonoBehaviour
{
    [Header("Об'ект для взаимодействия")]
    public GameObject Platform;

    [Header("Скорость вращения")]
    public float time;

    [Header("Вращать или нет")]
    public bool isRotate;

    [Header("Вращать вправо или влево")]
    public bool RightRotate;

    [Header("Ease методы")]
    public Ease easyMethodTween;

    // Start is called before the first frame update
    void Start()
    {
        if (isRotate)
        {
            Platform.transform.DORotate(new Vector3(0, 0, RightRotate ? -360 : 360), time,
        RotateMode.FastBeyond360).SetEase(easyMethodTween).SetLoops(-1);
        }
    }
}
