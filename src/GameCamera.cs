/*
 * Follows the player within level limits read from objects named Left, Right and Bottom, and
 * shrinks the orthographic view when the level is narrower than the screen.
 */
using UnityEngine;

public class GameCamera : Singleton<GameCamera>
{
    public float borderLeft;
    public float borderRight;
    public float borderBottom;

	// Use this for initialization
	void Start () {
        borderLeft = GameObject.Find("Left").transform.position.x;
        borderRight = GameObject.Find("Right").transform.position.x;
        borderBottom = GameObject.Find("Bottom").transform.position.y - 1;

        float width = Camera.main.orthographicSize * Screen.width / Screen.height;

        // Example: size 5 on a 16:9 screen gives a half-width of 8.89. A level 10 wide then sets
        // size 10 * 0.5 * 9 / 16 = 2.8125, so the half-width becomes 5.
        if (borderRight - borderLeft < width * 2)
        {            
            Camera.main.orthographicSize = (borderRight - borderLeft) * 0.5f * Screen.height / Screen.width;
            width = Camera.main.orthographicSize * Screen.width / Screen.height;
        }

        // The borders become limits for the camera center, so the view's edge stops at the level's
        // edge.
        borderLeft += width;
        borderRight -= width;
        borderBottom += Camera.main.orthographicSize;
	}

    public void UpdatePosition()
    {
        Vector2 pos = new Vector2(Player.Instance.transform.position.x, Player.Instance.transform.position.y);
        if (pos.x < borderLeft)
        {
            pos.x = borderLeft;
        }
        if (pos.x > borderRight)
        {
            pos.x = borderRight;
        }
        if (pos.y < borderBottom)
        {
            pos.y = borderBottom;
        }
        transform.position = new Vector3(pos.x, pos.y, -100);
    }
}
