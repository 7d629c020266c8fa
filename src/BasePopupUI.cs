/*
 * Adds parent handling to BaseUI for popups. Showing or removing a popup also switches its parent
 * object, and a sibling named "Background" follows when enabledBackground is set. The first popup
 * whose Start runs stores the root UIPanel in a static field, and hasUIShow then reports whether
 * that panel holds any widgets.
 */
using UnityEngine;

using DebugOut = UnityEngine.Debug;

public abstract class BasePopupUI : BaseUI
{
	public bool enabledBackground = true;

	private static UIPanel root;
	
	/// <summary>
	/// The Background beside this popup, under the same parent.
	/// </summary>
	private GameObject _back = null;
	
	public override void Show()
	{
		// The parent is activated before base.Show activates the popup itself. RemoveSelf works in
		// the reverse order.
		parentEnabled = true;
		base.Show();
	}
	
	public override void RemoveSelf()
	{
		base.RemoveSelf();
		parentEnabled = false;
	}
	
	protected bool parentEnabled
	{
		set
		{
			GameObject parentGO = transform.parent.gameObject;
			
			parentGO.active = value;
			
			// With enabledBackground false, the background stays hidden even while the popup
			// shows.
			background.active = value && enabledBackground;
		}
		
		get
		{
			return transform.parent.gameObject.active;
		}
	}
	
	protected GameObject background
	{
		get
		{
			// The sibling is looked up once and cached, so a Background object that is replaced
			// later is not picked up.
			if (null == _back)
			{
				_back = transform.parent.Find("Background").gameObject;
			}
			
			return _back;
		}
	}

	public static bool hasUIShow()
	{
		// Returns false until some popup has run Start.
		if (root == null)
		{
			return false;
		}

		return root.widgets.size > 0;
	}

	void Start()
	{
		if (root == null)
		{
			root = transform.root.GetComponent<UIPanel>();
		}
	}
}
