/*
 * Exposes the scene's ManagerInfo array through the most recently awoken component.
 */
using UnityEngine;
using Enums;

public class ManagersMgr : MonoBehaviour
{
	public static ManagersMgr Instance;

	public ManagerInfo[] managers;

	void Awake()
	{
		Instance = this;
	}
}
