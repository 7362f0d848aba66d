/*
 * Base for objects that move relative to their starting local position. Each Update asks the
 * subclass for an offset in change, places the object at the start plus change, and records how
 * far it really moved this frame. UpdatePlayerPosition carries another object along by that step,
 * turning off its CharacterController while doing so.
 */
using UnityEngine;

public abstract class Moving : MonoBehaviour
{
    public bool inheritVelocity;
    public bool parent = true;

    protected Vector3 changeThisFrame;

    protected Vector3 originalPosition;

    protected Vector3 change;

    // Start is called before the first frame update
    public void Start()
    {
        originalPosition = transform.localPosition;
    }

    // Update is called once per frame
    public void Update()
    {
        Vector3 previous = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
        UpdateChangeInPosition();
        transform.localPosition = GetOriginalPosition() + change;
        // This is the real step: if change goes from 0.1 to 0.15, changeThisFrame is 0.05.
        changeThisFrame = transform.localPosition - previous;
    }

    protected abstract void UpdateChangeInPosition();

    protected Vector3 GetOriginalPosition()
    {
        return originalPosition;
    }

    public void UpdatePlayerPosition(GameObject obj)
    {
        obj.GetComponent<CharacterController>().enabled = false;
        obj.transform.localPosition += changeThisFrame;
        obj.GetComponent<CharacterController>().enabled = true;
    }

    public Vector3 GetUpdate()
    {
        return changeThisFrame;
    }

    public virtual void Touch()
    {

    }

    public virtual void Leave()
    {
    }
}
