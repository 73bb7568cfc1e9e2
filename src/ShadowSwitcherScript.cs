/*
 * Turns shadow casting and receiving off, or on when forceUseShadow is set, for this object's
 * renderers and those of its children. This happens once on Awake, after which the component
 * removes itself, so renderers added later keep their own settings.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class ShadowSwitcherScript : MonoBehaviour
{
	public bool forceUseShadow = false;

    private void Awake()
    {
        if (GetComponent<Renderer>())
        {
            ChangeRendererShadow(GetComponent<Renderer>());
        }
        // GetComponentsInChildren also returns this object's own renderer, so that renderer is set
        // a second time with the same values.
        if (GetComponentsInChildren<Renderer>().Length > 0)
        {
            Renderer[] _renderers = GetComponentsInChildren<Renderer>();
            foreach (Renderer _renderer in _renderers)
            {
                ChangeRendererShadow(_renderer);
            }
        }
        Destroy(this);
    }

    private void ChangeRendererShadow(Renderer _renderer)
    {
		if(forceUseShadow)
		{
			UseShadow(_renderer, true);
            return;
		}
		UseShadow(_renderer);
	}

    private void UseShadow(Renderer _renderer, bool active = false)
    {
        if (active)
        {
            _renderer.shadowCastingMode = ShadowCastingMode.On;
            _renderer.receiveShadows = true;
        }
        else
        {
            _renderer.shadowCastingMode = ShadowCastingMode.Off;
            _renderer.receiveShadows = false;
        }
    }
}
