/*
 * Moves a weapon object into a close-up view and lets the user inspect it with touch gestures.
 * StartObserveMode starts two coroutines: one glides, turns and enlarges the weapon toward
 * moveTarget over 1.5 seconds, and the other moves it up or down while a button direction is set.
 * The EasyTouch drag and pinch handlers rotate and scale it, but only while the onTouch flag set
 * by StartObserveMode is true. EndObserveMode clears that flag, stops both coroutines and puts the
 * weapon back at weaponResetPos.
 */
using HedgehogTeam.EasyTouch;
using System.Collections;
using UnityEngine;

public class ObserveManager : Singleton<ObserveManager>
{
    public GameObject moveTarget;

    public GameObject weaponResetPos;
    public GameObject weaponObj;
    public GameObject touchObj;
    private Coroutine moveToObserveModeCoroutine = null;
    private Coroutine touchMoveCoroutine = null;

    /// <summary>
    /// True between StartObserveMode and EndObserveMode; all three gesture handlers check it, and
    /// it keeps the TouchMoveEvent loop running.
    /// </summary>
    private bool onTouch;

    private GameObject observeObj;

    private float rotateSpeed = 100.0f;
    private float zoom;

    private float axisY;

    private enum MoveDirection
    {
        NONE,
        UP,
        DOWN
    }

    public GameObject moveUpBtn;
    public GameObject moveDownBtn;
    private MoveDirection moveDirection;


    private void OnEnable()
    {
        // Handlers are added on every enable, as OnDisable removes them.
        EasyTouch.On_Drag += ObserveOnDrag;
        EasyTouch.On_PinchIn += OnPinchIn;
        EasyTouch.On_PinchOut += OnPinchOut;

        moveDirection = MoveDirection.NONE;
    }

    private void OnDisable()
    {
        UnSubscribeEvent();
    }

    private void OnDestroy()
    {
        UnSubscribeEvent();
    }

    private void UnSubscribeEvent()
    {
        EasyTouch.On_Drag -= ObserveOnDrag;
        EasyTouch.On_PinchIn -= OnPinchIn;
        EasyTouch.On_PinchOut -= OnPinchOut;
    }


    private void ObserveOnDrag(Gesture ges)
    {
        if (onTouch)
        {
            if (ges.pickedObject == observeObj)
            {
                // The turn per frame is the Mouse X axis times 100 times frame time, so an axis
                // value of 0.5 at 60 fps gives about 0.83 degrees, applied negated about world Y.
                axisY = Input.GetAxis("Mouse X") * rotateSpeed * Time.deltaTime;
                weaponObj.transform.Rotate(0, -axisY, 0, Space.World);
            }
        }
    }

    //줄이기
    private void OnPinchIn(Gesture ges)
    {
        if (onTouch)
        {
            if (ges.pickedObject == weaponObj)
            {
                // Shrinking continues only while the x scale is above 12. The check runs before
                // the step, so the last step can land slightly below 12. Only x is tested, but all
                // three axes change by the same amount.
                if (weaponObj.transform.localScale.x > 12f)
                {
                    zoom = Time.deltaTime * ges.deltaPinch;
                    var lc = weaponObj.transform.localScale;
                    weaponObj.transform.localScale = new Vector3(lc.x - zoom, lc.y - zoom, lc.z - zoom);
                }
            }
        }
    }
    //키우기
    private void OnPinchOut(Gesture ges)
    {
        if (onTouch)
        {
            if (ges.pickedObject == weaponObj)
            {
                // Growth mirrors the pinch-in bound: it continues while the x scale is under 22,
                // and the last step can overshoot in the same way.
                if (weaponObj.transform.localScale.x < 22f)
                {
                    zoom = Time.deltaTime * ges.deltaPinch;
                    var lc = weaponObj.transform.localScale;
                    weaponObj.transform.localScale = new Vector3(lc.x + zoom, lc.y + zoom, lc.z + zoom);
                }
            }
        }
    }

    public void StartObserveMode()
    {
        // A repeated call stops the previous move and button coroutines first, so the old loops no
        // longer drive the weapon.
        if (moveToObserveModeCoroutine != null)
        {
            StopCoroutine(moveToObserveModeCoroutine);
            StopCoroutine(touchMoveCoroutine);
            moveToObserveModeCoroutine = null;
        }
        moveToObserveModeCoroutine = StartCoroutine(MoveToObserveMode(weaponObj));
        observeObj = weaponObj;

        weaponObj.GetComponent<BoxCollider>().enabled = true;
        onTouch = true;

        touchMoveCoroutine = StartCoroutine(TouchMoveEvent());
    }

    public void EndObserveMode()
    {
        weaponObj.GetComponent<BoxCollider>().enabled = false;

        onTouch = false;

        StopCoroutine(moveToObserveModeCoroutine);
        StopCoroutine(touchMoveCoroutine);
        // Restores local position, rotation and scale from weaponResetPos, undoing the move, turn,
        // zoom and button offsets.
        ResetWeaponObj(weaponObj);
    }

    private IEnumerator MoveToObserveMode(GameObject obj)
    {
        float timeToMove = 1.5f;
        float t = 0;
        var startPos = obj.transform.position;
        var startQt = obj.transform.rotation;

        var scaleAmount = 6;

        while (t < 1)
        {
            // t rises from 0 to 1 over timeToMove seconds. The last frame can push t past 1, but
            // Lerp and Slerp clamp it, so the weapon ends exactly at moveTarget.
            t += Time.deltaTime / timeToMove;
            obj.transform.position = Vector3.Lerp(startPos, moveTarget.transform.position, t);
            obj.transform.rotation = Quaternion.Slerp(startQt, moveTarget.transform.rotation, t);

            // scaleUpAmount equals deltaTime times 4 (6 / 1.5). Over the roughly 1.5 seconds of
            // the loop, each axis grows by about 6, for example from 10 to 16.
            float scaleUpAmount = Time.deltaTime / (timeToMove / scaleAmount);
            obj.transform.localScale += (new Vector3(scaleUpAmount, scaleUpAmount, scaleUpAmount));

            yield return null;
        }
    }

    private void ResetWeaponObj(GameObject obj)
    {
        obj.transform.localPosition = weaponResetPos.transform.localPosition;
        obj.transform.localRotation = weaponResetPos.transform.localRotation;
        obj.transform.localScale = weaponResetPos.transform.localScale;
    }

    private IEnumerator TouchMoveEvent()
    {
        // Runs once per fixed step until onTouch turns false or the coroutine is stopped, moving
        // the weapon 3 units per second in world space while a direction is set.
        while (onTouch)
        {
            if (moveDirection == MoveDirection.UP)
            {
                weaponObj.transform.Translate(Vector3.up * Time.deltaTime * 3, Space.World);
            }
            else if (moveDirection == MoveDirection.DOWN)
            {
                weaponObj.transform.Translate(Vector3.down * Time.deltaTime * 3, Space.World);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void OnClickMoveUpBtn()
    {
        moveDirection = MoveDirection.UP;
    }

    public void OnClickMoveDownBtn()
    {
        moveDirection = MoveDirection.DOWN;
    }

    public void OnCliceMoveEnd()
    {
        moveDirection = MoveDirection.NONE;
    }
}
