/*
 * Groups the playfield's spawned objects under one folder Transform per object type, set in the
 * Inspector through pFolder. mGetParentFolder maps a clMonoBase.enType value to its folder, and
 * mReset clears only the projectile and particle folders. mEnabled relies on the Transform cached
 * in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class clPlayfield : MonoBehaviour
{
	private Transform pTransform;
	[Serializable]
	public class clTransform
	{
		public Transform pPlayers;
		public Transform pPlatforms;
		public Transform pItems;
		public Transform pBarriers;
		public Transform pHazards;
		public Transform pEnemies;
		public Transform pProps;
		public Transform pProjectiles;
		public Transform pParticles;
	}
	public clTransform pFolder = new clTransform();
	//
	// PUBLIC
	//
	public void mEnabled( bool aEnabled )
	{
		pTransform.gameObject.SetActive(aEnabled);
	}
	public void mReset()
	{
		// Destroy is deferred to the end of the frame, so iterating the children while destroying
		// them is allowed.
		foreach(Transform child in pFolder.pProjectiles)
		{
			Destroy(child.gameObject);
		}
		foreach(Transform child in pFolder.pParticles)
		{
			Destroy(child.gameObject);
		}
	}
	public Transform mGetParentFolder(int aType)
	{
		switch(aType)
		{
			case (int)clMonoBase.enType.Player: 	return pFolder.pPlayers;
			case (int)clMonoBase.enType.Platform: 	return pFolder.pPlatforms;
			case (int)clMonoBase.enType.Item: 		return pFolder.pItems;
			case (int)clMonoBase.enType.Barrier: 	return pFolder.pBarriers;
			case (int)clMonoBase.enType.Hazard: 	return pFolder.pHazards;
			case (int)clMonoBase.enType.Enemy: 		return pFolder.pEnemies;
			case (int)clMonoBase.enType.Prop: 		return pFolder.pProps;
			case (int)clMonoBase.enType.Projectile: return pFolder.pProjectiles;
			case (int)clMonoBase.enType.Particles: 	return pFolder.pParticles;
			// Any value outside the listed types returns null.
			default: 								return null;
		}
	}
	//
	// PRIVATE
	//
	void Awake()
	{
		pTransform = transform;
	}
}
