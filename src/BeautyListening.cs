/*
 * Makes an Image's colour wander slowly through random tints. Each frame every RGB channel moves
 * by speed toward its own random target. When a channel comes within speed of its target, a new
 * target from 100 to 254 is drawn. OnEnable picks new targets and re-reads the current colour, so
 * the drift goes on from whatever colour the Image has.
 */
using UnityEngine;
using UnityEngine.UI;

public class BeautyListening : MonoBehaviour {
    public Color32 curCol;
    public Color32 randCol;
    public int speed = 1;
	// Use this for initialization
	void Start () {
        curCol = GetComponent<Image>().color;
	}

    private void OnEnable()
    {
        randCol.r = (byte)Random.Range(100, 255);
        randCol.g = (byte)Random.Range(100, 255);
        randCol.b = (byte)Random.Range(100, 255);
        curCol = GetComponent<Image>().color;
    }
    // Update is called once per frame
    void Update()
    {
        // The sums are computed as int, so the checks cannot wrap a byte. For example, 120 against
        // 200 at speed 1 steps to 121.
        if (curCol.r + speed < randCol.r)
        {
            curCol.r += (byte)speed;
        }
        else if (curCol.r > randCol.r + speed)
        {
            curCol.r -= (byte)speed;
        }
        else
        {
            randCol.r = (byte)Random.Range(100, 255);            
        }
        if (curCol.g + speed < randCol.g)
        {
            curCol.g += (byte)speed;
        }
        else if (curCol.g > randCol.g + speed)
        {
            curCol.g -= (byte)speed;
        }
        else
        {
            randCol.g = (byte)Random.Range(100, 255);
        }
        if (curCol.b + speed < randCol.b)
        {
            curCol.b += (byte)speed;
        }
        else if (curCol.b > randCol.b + speed)
        {
            curCol.b -= (byte)speed;
        }
        else
        {
            randCol.b = (byte)Random.Range(100, 255);
        }
        // Alpha comes from the Image's own colour and never changes.
        GetComponent<Image>().color = curCol;
    }
}
