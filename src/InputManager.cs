/*
 * Tracks left mouse input for other scripts, gated by an enable flag: Update stores each press
 * position in GUI coordinates, and IsClickDown reports a release.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    public Vector3 mousePos;

    public Camera camera;

    private bool isEnable = true;

    private Vector2 clickPos = new Vector2(0f, 0f);

    private void Start()
    {
        this.camera = GameObject.FindGameObjectWithTag("MainCamera").camera;
    }

    private void Update()
    {
        this.GetClickPos();
    }

    public void SetEnable(bool ok)
    {
        this.isEnable = ok;
    }

    public bool IsEnable()
    {
        return this.isEnable;
    }

    public void GetClickPos()
    {
        if (!this.isEnable)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            this.clickPos.x = Input.mousePosition.x;
            // Input has its origin at bottom-left and GUI at top-left, so Y is flipped: with
            // height 800, mouse Y 100 gives 700.
            this.clickPos.y = (float)Screen.height - Input.mousePosition.y;
        }
    }

    public bool IsClickDown()
    {
        return this.isEnable && Input.GetMouseButtonUp(0);
    }

    public Vector3 GetmousePosition()
    {
        return Input.mousePosition;
    }
}
