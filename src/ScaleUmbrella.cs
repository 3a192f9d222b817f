/*
 * While DoScale is set, grows a uniform scale from 0 by scaleSpeed per second and clamps it at
 * scaleLimit. Start overrides both fields, so reaching 8 at 0.7 per second takes about 11.4 s. The
 * object also turns 10 degrees about y and z every frame.
 */
using UnityEngine;

public class ScaleUmbrella : MonoBehaviour
{
    public  float scaleSpeed;
    private  float scale;
    public  float scaleLimit;
    public  bool DoScale;

    private void Start()
    {
        scaleSpeed = 0.7f;
        scale = 0;
        scaleLimit = 8;
    }

    // Update is called once per frame
    void Update()
    {
        if (DoScale)
        {
            scale += Time.deltaTime * scaleSpeed;
            if (transform.localScale.x < scaleLimit)
            {
                transform.localScale = new Vector3(scale, scale, scale);
            }

            if (transform.localScale.x > scaleLimit)
            {
                transform.localScale = new Vector3(scaleLimit, scaleLimit, scaleLimit);
            }
        }

        transform.Rotate(new Vector3(0, 10, 10));
    }

    void OnCollisionEnter(Collision collision)
    {
    }

  
}
