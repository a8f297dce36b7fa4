using UnityEngine;

/// <summary>
/// Parameter hashes are computed once in Awake; the trigger methods must not be called before Awake
/// runs.
/// </summary>
[RequireComponent (typeof(Animator))]
public class UIAnimator : MonoBehaviour
{
	private Animator animator;			// animator that will hide/show ui
	public int boolScale;
	public int boolRotateIn;
	public int boolRotateOut;
	
	private void Awake()
	{
		// set default, take bool parameter on animator
		animator = GetComponent<Animator>();
		boolScale = Animator.StringToHash("BoolScale");
		boolRotateIn = Animator.StringToHash("BoolRotateIn");
		boolRotateOut = Animator.StringToHash("BoolRotateOut");
	}
	
    public void OnScale()
    {
        animator.SetBool(boolScale, true);
    }
	
	// call this if you want to show
	public void OnRotateIn()
	{
		animator.SetBool(boolRotateIn, true);
	}
	
	// call this if you want to hide
	public void OnRotateOut()
	{
		animator.SetBool(boolRotateOut, true);
	}
	
	// set to false because need only one frame to update the condition
	// in animator because we are using single bool (in and out), not double
	private void LateUpdate()
	{
		animator.SetBool(boolScale, false);
		animator.SetBool(boolRotateIn, false);
		animator.SetBool(boolRotateOut, false);
	}
}
