/*
 * Moves two transforms around a square in the XY plane. itemOne runs up, right, down and left in
 * turn. Near each corner, itemTwo is placed half an item length from itemOne, turned a further -90
 * degrees about z, and slid along the next side while itemOne finishes the old one. Once both have
 * covered one item length, itemOne jumps to itemTwo's position and rotation and carries on alone,
 * so the pair reads as one piece bending round the corner. Each frame does one phase step:
 * stateOne picks the phase, stateTwo guards the corner phases, and movedDistance, reset at every
 * phase change, measures progress.
 */
using UnityEngine;

public class AutoRotateAroundPoint : MonoBehaviour {
    /// <summary>
    /// stateOne only ever holds RIGHT, DOWN, LEFT, UP and the four END values, while stateTwo holds
    /// HIDE or a BEGIN value.
    /// </summary>
    private enum ITEMSTATE
    {
        HIDE = 0,
        // left side
        LEFTBEGIN,
        LEFT,
        LEFTEND,
        // down side
        DOWNBEGIN,
        DOWN,
        DOWNEND,
        // right side
        RIGHTBEGIN,
        RIGHT,
        RIGHTEND,
        // up side
        UPBEGIN,
        UP,
        UPEND
    }
    public bool reverse;
    public Transform itemOne;
    public Transform itemTwo;

    /// <summary>
    /// World units per second, since every step is direction * Time.deltaTime * rotateSpeed.
    /// </summary>
    public float rotateSpeed = 1.0f;
    /// <summary>
    /// A straight run ends after more than squareSideLength - ItemLength, and each corner adds
    /// about one ItemLength. With 1.0 and 0.2, itemOne covers 0.8 and then 0.2 per side.
    /// </summary>
    public float squareSideLength = 1.0f;

    /// <summary>
    /// Zero or negative means not measured yet, and the getter keeps re-reading until it gets a
    /// positive height.
    /// </summary>
    private float _itemLength = -1.0f;
    public float ItemLength
    {
        get
        {
            if (_itemLength <= 0.0f) //only get one time
            {
                // This is the world-space AABB height of itemOne's BoxCollider, so it reflects
                // itemOne's rotation at the first read; a missing BoxCollider makes this throw.
                _itemLength = itemOne.GetComponent<BoxCollider>().bounds.size.y;
            }
            return _itemLength;
        }
    }

    private ITEMSTATE stateOne;
    private ITEMSTATE stateTwo;
    private Vector3 moveDirOne=Vector3.zero;
    private Vector3 moveDirTwo=Vector3.zero;
    /// <summary>
    /// Signed, so it goes negative while itemOne moves down or left; every threshold compares
    /// Mathf.Abs of it.
    /// </summary>
    private float movedDistance;    // moved distance of itemOne

    void Awake()
    {
        // Awake runs even when the component starts disabled, so this makes Update run regardless
        // of the inspector setting.
        enabled = true;
        // Starts inside the top-left corner, with itemOne heading up and itemTwo heading right,
        // and both scene poses taken as they are.
        stateOne = ITEMSTATE.UPEND;
        stateTwo = ITEMSTATE.RIGHTBEGIN;
        moveDirOne.y = 1;
        moveDirTwo.x = 1;
    }

	// Update is called once per frame
    void Update()
    {
        _AutoRotate();
    }

    private void _AutoRotate()
    {
        // Thresholds use a strict > on summed per-frame steps, so a phase ends on the first frame
        // that passes its limit, and that frame's overshoot is carried into the next pose.
        switch (stateOne)
        {
            case ITEMSTATE.UPEND:
            {
                // Each straight phase sets the stateTwo value its following corner expects, so
                // this check passes in the cycle shown; any other value would leave both items
                // standing still.
                if (stateTwo == ITEMSTATE.RIGHTBEGIN)
                {
                    if (Mathf.Abs(movedDistance) > ItemLength)
                    {
                        movedDistance = 0;
                        stateOne = ITEMSTATE.RIGHT;
                        stateTwo = ITEMSTATE.HIDE;

                        moveDirOne.Set(1, 0, 0);

                        // itemOne takes over itemTwo's pose. itemTwo is then left where it is, and
                        // HIDE only means this code stops moving it.
                        itemOne.position = itemTwo.position;
                        itemOne.eulerAngles = itemTwo.eulerAngles;
                    }
                    else
                    {
                        Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                        Vector3 moveDir2 = moveDirTwo * Time.deltaTime * rotateSpeed;
                        // Progress is counted on the axis itemOne is still finishing, here y,
                        // while itemTwo already travels along x.
                        movedDistance += moveDir.y;
                        itemOne.position += moveDir;
                        itemTwo.position += moveDir2;
                    }
                }
            }break;
            case ITEMSTATE.RIGHT:
            {
                // The straight run stops one ItemLength short of the side, so the corner overlap
                // makes up the rest.
                if (Mathf.Abs(movedDistance) >(squareSideLength-ItemLength))//reach the top right corner
                {
                    movedDistance = 0;
                    stateOne = ITEMSTATE.RIGHTEND;
                    stateTwo = ITEMSTATE.DOWNBEGIN;

                    moveDirTwo.Set(0, -1, 0);

                    // itemTwo starts half an item length right of and above itemOne; from there it
                    // moves down while itemOne keeps going right.
                    itemTwo.position = itemOne.position + new Vector3(ItemLength / 2, ItemLength / 2, 0);
                    // The -90 z turn is added to itemOne's current Euler angles, so each corner
                    // turns the piece by another -90 degrees.
                    itemTwo.eulerAngles = itemOne.eulerAngles + new Vector3(0, 0, -90);
                }
                else
                {
                    Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                    movedDistance += moveDir.x;
                    itemOne.position += moveDir;
                }
            }break;
            case ITEMSTATE.RIGHTEND:
            {
                if (stateTwo == ITEMSTATE.DOWNBEGIN)
                {
                    if (Mathf.Abs(movedDistance) > ItemLength)
                    {
                        movedDistance = 0;
                        stateOne = ITEMSTATE.DOWN;
                        stateTwo = ITEMSTATE.HIDE;

                        moveDirOne.Set(0, -1, 0);

                        itemOne.position = itemTwo.position;
                        itemOne.eulerAngles = itemTwo.eulerAngles;
                    }
                    else
                    {
                        Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                        Vector3 moveDir2 = moveDirTwo * Time.deltaTime * rotateSpeed;
                        movedDistance += moveDir.x;
                        itemOne.position += moveDir;
                        itemTwo.position += moveDir2;
                    }
                }
            }break;
            case ITEMSTATE.DOWN:
            {
                if (Mathf.Abs(movedDistance) > (squareSideLength - ItemLength))//reach the bottom rigit corner
                {
                    movedDistance = 0;
                    stateOne = ITEMSTATE.DOWNEND;
                    stateTwo = ITEMSTATE.RIGHTBEGIN;

                    // itemTwo moves along -x for the bottom side; RIGHTBEGIN is the value the
                    // DOWNEND guard tests.
                    moveDirTwo.Set(-1, 0, 0);

                    // The offset is right of and below itemOne, matching the bottom-right corner.
                    itemTwo.position = itemOne.position + new Vector3(ItemLength / 2, -ItemLength / 2, 0);
                    itemTwo.eulerAngles = itemOne.eulerAngles + new Vector3(0, 0, -90);
                }
                else
                {
                    Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                    movedDistance += moveDir.y;
                    itemOne.position += moveDir;
                }
            }break;
            case ITEMSTATE.DOWNEND:
            {
                if (stateTwo == ITEMSTATE.RIGHTBEGIN)
                {
                    if (Mathf.Abs(movedDistance) > ItemLength)
                    {
                        movedDistance = 0;
                        stateOne = ITEMSTATE.LEFT;
                        stateTwo = ITEMSTATE.HIDE;

                        moveDirOne.Set(-1, 0, 0);

                        itemOne.position = itemTwo.position;
                        itemOne.eulerAngles = itemTwo.eulerAngles;
                    }
                    else
                    {
                        Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                        Vector3 moveDir2 = moveDirTwo * Time.deltaTime * rotateSpeed;
                        // Counted on y while itemOne still moves down, so the sum is negative and
                        // Mathf.Abs is what ends the corner.
                        movedDistance += moveDir.y;
                        itemOne.position += moveDir;
                        itemTwo.position += moveDir2;
                    }
                }
            }break;
            case ITEMSTATE.LEFT:
            {
                if (Mathf.Abs(movedDistance) > (squareSideLength - ItemLength))//reach the bottom left corner
                {
                    movedDistance = 0;
                    stateOne = ITEMSTATE.LEFTEND;
                    stateTwo = ITEMSTATE.UPBEGIN;

                    moveDirTwo.Set(0, 1, 0);

                    // The offset is left of and below itemOne at the bottom-left corner; itemTwo
                    // then heads up along +y.
                    itemTwo.position = itemOne.position + new Vector3(-ItemLength / 2, -ItemLength / 2, 0);
                    itemTwo.eulerAngles = itemOne.eulerAngles + new Vector3(0, 0, -90);
                }
                else
                {
                    Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                    movedDistance += moveDir.x;
                    itemOne.position += moveDir;
                }
            }break;
            case ITEMSTATE.LEFTEND:
            {
                if (stateTwo == ITEMSTATE.UPBEGIN)
                {
                    if (Mathf.Abs(movedDistance) > ItemLength)
                    {
                        movedDistance = 0;
                        stateOne = ITEMSTATE.UP;
                        stateTwo = ITEMSTATE.HIDE;

                        moveDirOne.Set(0, 1, 0);

                        itemOne.position = itemTwo.position;
                        itemOne.eulerAngles = itemTwo.eulerAngles;
                    }
                    else
                    {
                        Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                        Vector3 moveDir2 = moveDirTwo * Time.deltaTime * rotateSpeed;
                        // Counted on x while itemOne still moves left, so this sum is also
                        // negative.
                        movedDistance += moveDir.x;
                        itemOne.position += moveDir;
                        itemTwo.position += moveDir2;
                    }
                }
            }break;
            case ITEMSTATE.UP:
            {
                if (Mathf.Abs(movedDistance) > (squareSideLength - ItemLength))//reach the top left corner
                {
                    movedDistance = 0;
                    stateOne = ITEMSTATE.UPEND;
                    stateTwo = ITEMSTATE.RIGHTBEGIN;

                    moveDirTwo.Set(1, 0, 0);

                    // The offset is left of and above itemOne at the top-left corner, which
                    // returns the cycle to the UPEND phase set in Awake.
                    itemTwo.position = itemOne.position + new Vector3(-ItemLength / 2, ItemLength / 2, 0);
                    itemTwo.eulerAngles = itemOne.eulerAngles + new Vector3(0, 0, -90);
                }
                else
                {
                    Vector3 moveDir = moveDirOne * Time.deltaTime * rotateSpeed;
                    movedDistance += moveDir.y;
                    itemOne.position += moveDir;
                }
            }break;
        }
    }
}
