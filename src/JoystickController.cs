/*
 * Turns a held touch into a rotation of the focus image and one of eight compass directions, which
 * are sent through OnTouchJoystick on every frame the joystick is held. Pointer enter and exit set
 * isTouch and swap the real and fake focus objects. While isTouch is set, Update takes the first
 * touch on the left half of the screen and measures its offset from the joystick. It then turns
 * that offset into a signed angle from straight up. Leaving the joystick sends NONE.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class JoystickController : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private readonly Vector2 default_Direct = Vector2.up;

    public enum TypeJoystick
    {
        Camera, Overlay
    }

    public Transform imageFocus;
    public GameObject realFocus; public GameObject fakeFocus;
    TypeJoystick typeJoystick;
    Vector3 postionJoystick;
    private bool isTouch;
    private float angleRotate;
    private int touchIndex;

    private float limitX;
    private float limitY;

    public event HandleTouch OnTouchJoystick;

    private void Awake()
    {
        Canvas parentCanvas = transform.root.GetComponent<Canvas>();
        // On a camera-space canvas the joystick sits in world units, so Update converts touches to
        // world points. An overlay canvas is compared in screen pixels directly.
        if(parentCanvas.renderMode == RenderMode.ScreenSpaceCamera)
        {
            typeJoystick = TypeJoystick.Camera;

            limitX = GetComponent<RectTransform>().rect.width/2 + GetComponent<RectTransform>().localPosition.x ;
            limitY = GetComponent<RectTransform>().rect.height/2 + GetComponent<RectTransform>().localPosition.y ;
        }
        else
        {
            typeJoystick = TypeJoystick.Overlay;
        }

        // Stops the rotating image from catching raycasts meant for the joystick underneath it.
        if(imageFocus.GetComponent<UnityEngine.UI.Image>())
        {
            imageFocus.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
        }

        
    }

    

    private void Update()
    {
        if (isTouch)
        {
            Touch[] touches = Input.touches;
            for (int i = 0; i < touches.Length; i++)
            {
                // The first touch left of the screen's middle is chosen. If no touch is there,
                // touchIndex keeps its value from an earlier frame.
                if (touches[i].position.x < Screen.width / 2)
                {
                    this.touchIndex = i;
                    break;
                }
            }

            // Covers a stored index that is past the current touch count, for example after
            // fingers are lifted.
            if (this.touchIndex >= touches.Length) return;

            Vector2 positionTouch = typeJoystick == TypeJoystick.Camera ? (Vector2)Camera.main.ScreenToWorldPoint(touches[this.touchIndex].position) : touches[this.touchIndex].position;
            positionTouch -= new Vector2(transform.position.x, transform.position.y);

            // Vector2.Angle gives 0 to 180 degrees. The cross product's z equals the offset's x,
            // so touches to the right become negative and touches to the left positive. Example:
            // offset (1, 1) gives 45 with x > 0, so the result is -45. Directly below (x = 0),
            // Mathf.Sign returns 1, which gives -180.
            angleRotate = Vector2.Angle(positionTouch, default_Direct) * -Mathf.Sign(Vector3.Cross(positionTouch, default_Direct).z);
            imageFocus.transform.localEulerAngles = new Vector3(0, 0, angleRotate);

            if (OnTouchJoystick != null)
            {
                // There are eight 45-degree sectors centred on up. UP spans -22.5 to 22.5, the
                // right side runs negative toward -180 and the left side positive toward 180.
                // Bounds are inclusive and the first matching branch wins, so -22.5 reports UP and
                // -45 reports RIGHT_UP.
                float spaceAngle = 45;

                if (CheckValueInRange(angleRotate, -spaceAngle / 2, spaceAngle / 2))
                {
                    OnTouchJoystick(TouchPosition.UP);
                }
                else if (CheckValueInRange(angleRotate, -spaceAngle / 2 - spaceAngle, -spaceAngle / 2))
                {
                    OnTouchJoystick(TouchPosition.RIGHT_UP);
                }
                else if (CheckValueInRange(this.angleRotate, -spaceAngle / 2 - spaceAngle * 2, -spaceAngle / 2 - spaceAngle))
                {
                    OnTouchJoystick(TouchPosition.RIGHT);
                }
                else if (CheckValueInRange(this.angleRotate, -spaceAngle / 2 - spaceAngle * 3, -spaceAngle / 2 - spaceAngle * 2))
                {
                    OnTouchJoystick(TouchPosition.RIGHT_DOWN);
                }
                else if (CheckValueInRange(this.angleRotate, -spaceAngle * 4, -spaceAngle / 2 - spaceAngle * 3) || CheckValueInRange(this.angleRotate, spaceAngle / 2 + spaceAngle * 3, spaceAngle * 4))
                {
                    OnTouchJoystick(TouchPosition.DOWN);
                }
                else if (CheckValueInRange(this.angleRotate, spaceAngle / 2, spaceAngle / 2 + spaceAngle))
                {
                    OnTouchJoystick(TouchPosition.LEFT_UP);
                }
                else if (CheckValueInRange(this.angleRotate, spaceAngle / 2 + spaceAngle, spaceAngle / 2 + spaceAngle * 2))
                {
                    OnTouchJoystick(TouchPosition.LEFT);
                }
                else if (CheckValueInRange(this.angleRotate, spaceAngle / 2 + spaceAngle * 2, spaceAngle / 2 + spaceAngle * 3))
                {
                    OnTouchJoystick(TouchPosition.LEFT_DOWN);
                }
            }
        }
    }
    private bool CheckValueInRange(float value, float minValue, float maxValue)
    {

        // Clamp returns the value unchanged only when it already lies inside the inclusive range.
        return value == Mathf.Clamp(value, minValue, maxValue);
        
    }

    #region Pointer event
    public void OnPointerEnter(PointerEventData eventData)
    {
        realFocus.SetActive(true);
        fakeFocus.SetActive(false);

        isTouch = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        realFocus.SetActive(false);
        fakeFocus.SetActive(true);

        isTouch = false;

        // Tells listeners the stick was released, since Update stops reporting once isTouch is
        // false.
        if (OnTouchJoystick != null) OnTouchJoystick(TouchPosition.NONE);
    }
    #endregion
}
