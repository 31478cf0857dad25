/*
 * Mouse-look within fixed limits. Each frame the mouse axes, scaled by sensitivity and frame time,
 * pitch this transform and yaw playerBody. Running totals of that input are kept inside set
 * ranges. When a total crosses its bound, it is clamped, that frame's delta is dropped, and this
 * transform's Euler angle on that axis is set to a fixed value.
 */
using UnityEngine;

public class cameraMove : MonoBehaviour
{

    [SerializeField] private string mouseXInputName,mouseYInputName;
    [SerializeField] private float mouseSensitivity; 

    [SerializeField] private Transform playerBody;

    /// <summary>
    /// Sums of pitch input (mouseY) and yaw input (mouseX), kept within [-40, 10] and [-20, 40].
    /// </summary>
    private float xAxisClamp;
    private float yAxisClamp;

    private void Awake()
    {

        LockCursor();


        xAxisClamp = 0.0f;
        yAxisClamp = 0.0f;


    }
    
    private void LockCursor()
    {
        Cursor.lockState = CursorLockMode.Locked;

    }

    //Private Update Functions

    private void Update()
    {

        CameraRotation();



    }

    //Private Camera Rotation Function

    private void CameraRotation()
    {

        // Example: axis 0.2, sensitivity 100 and deltaTime 0.02 give 0.4 degrees this frame.
        float mouseX = Input.GetAxis(mouseXInputName)*mouseSensitivity*Time.deltaTime;
        float mouseY = Input.GetAxis(mouseYInputName)*mouseSensitivity*Time.deltaTime;


        
        xAxisClamp += mouseY;
        yAxisClamp += mouseX;

        
        if(xAxisClamp > 10.0f){
                
                xAxisClamp = 10.0f;
                mouseY = 0.0f;
                // Euler x 350 is -10, the upward pitch matching the bound of 10, because rotating
                // about Vector3.left turns positive mouseY upward.
                ClampXAxisRotationToValue(350.0f);          

    }
            else if(xAxisClamp < -40.0f){

            xAxisClamp = -40.0f;
                mouseY = 0.0f;
                ClampXAxisRotationToValue(40.0f);

        
    }
        
        if(yAxisClamp > 40.0f){
                
                yAxisClamp = 40.0f;
                mouseX = 0.0f;
                ClampYAxisRotationToValue(140.0f);          

    }
            else if(yAxisClamp < -20.0f){

            yAxisClamp = -20.0f;
                mouseX = 0.0f;
                ClampYAxisRotationToValue(20.0f);

        
    }
        
        transform.Rotate(Vector3.left*mouseY);
        playerBody.Rotate(Vector3.up*mouseX);

        

    }
   

  
    private void ClampXAxisRotationToValue(float value){

        // eulerAngles is world-space; the whole vector is written back with only x changed.
        Vector3 eulerRotation = transform.eulerAngles;

        eulerRotation.x = value;

        transform.eulerAngles = eulerRotation;

    }


    private void ClampYAxisRotationToValue(float value){

        Vector3 eulerRotation = transform.eulerAngles;

        eulerRotation.y = value;

        transform.eulerAngles = eulerRotation;

    }


   
}
