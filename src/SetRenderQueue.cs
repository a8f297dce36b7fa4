/*
 * Gives this object's renderer its own copy of the shared material with renderQueue applied, so
 * other users of that material keep their queue; the copy is destroyed along with the object.
 */
using UnityEngine;

public class SetRenderQueue : MonoBehaviour
{
	public int renderQueue;

	private Material mMat;

	void Start ()
	{
		var ps = GetComponent<Renderer>();

		if (ps == null)
		{
			var x = GetComponent<ParticleSystem>();
				if (x != null) ps = x.GetComponent<Renderer>();
		}

        if (ps != null)
        {
            mMat = new Material(ps.sharedMaterial);
            mMat.renderQueue = renderQueue;
            ps.material = mMat;
        }

    }

    private void OnDestroy ()
	{
		if (mMat != null) Destroy(mMat);
	}
}
