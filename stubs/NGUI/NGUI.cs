// Stand-in for the NGUI user-interface plug-in: the widget values that the game sets and reads, the
// scroll view's movement and the spring that moves a panel. Nothing is drawn; the console start sends
// NGUI's OnClick and OnPress messages.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UIButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
}

public class UIImageButton : MonoBehaviour
{
    public string normalSprite, hoverSprite, pressedSprite;
}

public class UIPanel : MonoBehaviour
{
    public Transform cachedTransform => transform;
    public GameObject cachedGameObject => gameObject;
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public Movement movement = Movement.Horizontal;
    public bool canMoveHorizontally => movement != Movement.Vertical;
    public bool canMoveVertically => movement != Movement.Horizontal;
}

/// <summary>
/// Springs its panel's localPosition to the target over the next frames, then switches itself off.
/// </summary>
public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel spring = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
        spring.target = pos;
        spring.strength = strength;
        spring.enabled = true;
        return spring;
    }

    void Update()
    {
        Vector3 offset = target - transform.localPosition;
        transform.localPosition = transform.localPosition + offset * Mathf.Clamp(strength * Time.deltaTime, 0, 1);
        if (offset.magnitude < 0.01f)
        {
            transform.localPosition = target;
            enabled = false;
        }
    }
}

public static class NGUITools
{
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.GetComponent<T>() != null) return t.GetComponent<T>();
        return null;
    }
}
