/*
 * Draws a drag rectangle while the left mouse button is held. On press it anchors selectionRect at
 * the cursor, each frame it resizes the rect to the cursor's distance and flips its scale so the
 * box grows toward the cursor, and on release it hides the box.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityFramework;
using UnityFramework.UI;


/// <summary>
/// 框选
/// </summary>
public class SelectionFrame : MonoBehaviour
{

    //选择框
    public RectTransform selectionRect;

    //是否开始选择
    private bool isSelecting;

    //是否已经选择物体
    private bool isSelected;

    //鼠标起始位置
    private Vector3 startPos;


    /// <summary>
    /// The top-left pivot makes the press point one corner of the box, which the scale flips in
    /// Update rely on.
    /// </summary>
    private void Start()
    {
        //设置selectionRect轴心点在左上角
        selectionRect.pivot = new Vector2(0, 1);
    }




    private void Update()
    {
        //根据isSeleting的状态更新图框
        if (selectionRect.gameObject.activeSelf != isSelecting)
            selectionRect.gameObject.SetActive(isSelecting);

        if (Input.GetMouseButtonDown(0))
        {
            //这时鼠标点击下去，说明将要选择物体
            isSelected = false;
            isSelecting = true;

            //获得鼠标当前位置
            startPos = Input.mousePosition;

            //将方框的位置更新为鼠标位置
            selectionRect.position = startPos;
        }

        if (Input.GetMouseButtonUp(0))
        {
            //这时鼠标松开，说明将要结束选择
            isSelecting = false;
            //基础选择完成
        }

        // offset is start minus cursor, and the size is its absolute value. A negative x scale
        // mirrors the box leftward when dragging left, and a negative y scale mirrors it upward
        // when dragging up. Example: start (100,300) and cursor (160,200) give offset (-60,100),
        // size (60,100) and scale (1,1), a box extending right and down.
        if (isSelecting == true)
        {
            //这时鼠标按下，说明正在选择

            //获得当前位置向量差
            Vector3 offset = startPos - Input.mousePosition;

            //更新选择框的大小
            selectionRect.sizeDelta = new Vector2(Mathf.Abs(offset.x), Mathf.Abs(offset.y));

            //更新选择框的缩放尺寸，使其在鼠标位置的右下角
            selectionRect.localScale = new Vector3(offset.x > 0 ? -1 : 1, offset.y < 0 ? -1 : 1, 1);
        }
    }
}
