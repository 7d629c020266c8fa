/*
 * Base for dialogs. Show and Hide both go through selfEnabled, which switches the whole object
 * tree and this component's enabled flag together. The overload with a parent behaves like Show().
 */
using UnityEngine;

using DebugOut = UnityEngine.Debug;


public abstract class BaseUI : MonoBehaviour 
{
	public virtual void Show()
    {
		selfEnabled = true;
    }

    public virtual void Show(GameObject parent)
    {
        selfEnabled = true;
    }
	
	public virtual void Hide()
    {
		RemoveSelf();
    }
	
	public virtual void RemoveSelf()
	{
		selfEnabled = false;
	}

    protected virtual bool selfEnabled
    {
        set
        {
            gameObject.SetActiveRecursively(value);

            enabled = value;
        }

        get
        {
			
            // Reports shown only when both the object and the component are on.
            return gameObject.active && enabled;
		}
     }
}
