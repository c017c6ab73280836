using System.Collections.Generic;
using UnityEngine;
using util;

namespace item
{
	/// <summary>
	/// A room bowl the dogs eat from: it holds food (its item's currentFullness) and has eat points
	/// around it, one dog each.
	/// </summary>
	public class FeederItem : ItemController
	{
		/// <summary>
		/// A place at the bowl, taken by the dog walking to it until the dog leaves.
		/// </summary>
		public class EatPoint
		{
			public Transform point;

			public DogAI dog;

			public EatPoint(Transform point)
			{
				this.point = point;
			}

			public bool IsFree()
			{
				return dog == null;
			}

			public void SetCandidate(DogAI dog)
			{
				this.dog = dog;
			}

			public void PositionReached(DogAI dog)
			{
				this.dog = dog;
			}

			public void ReleasePoint(DogAI dog)
			{
				if (this.dog == dog)
				{
					this.dog = null;
				}
			}

			/// <summary>
			/// Where the dog stands: its radius out from the point, so its head is over the bowl.
			/// </summary>
			public Vector3 CalculateDogEatPoint(float dogRadius)
			{
				return point.position + point.forward * dogRadius;
			}
		}

		private readonly List<EatPoint> eatPoints = new List<EatPoint>();

		private void Awake()
		{
			for (int i = 0; i < transform.childCount; i++)
			{
				eatPoints.Add(new EatPoint(transform.GetChild(i)));
			}
		}

		/// <summary>
		/// The free point nearest the dog that it can walk to, while the bowl holds a meal (eatValue).
		/// </summary>
		public EatPoint GetFreePoint(Vector3 dogPosition, int areaMask, float dogRadius, float eatValue)
		{
			if (itemData.currentFullness < eatValue)
			{
				return null;
			}
			EatPoint nearest = null;
			foreach (EatPoint eatPoint in eatPoints)
			{
				Vector3 position = eatPoint.CalculateDogEatPoint(dogRadius);
				if (eatPoint.IsFree() && Util.CanReachPosition(dogPosition, areaMask, position, dogRadius * 2f)
					&& (nearest == null || Vector3.Distance(dogPosition, position) < Vector3.Distance(dogPosition, nearest.CalculateDogEatPoint(dogRadius))))
				{
					nearest = eatPoint;
				}
			}
			return nearest;
		}

		/// <summary>
		/// Takes up to value from the bowl and returns what was taken (less when it runs empty).
		/// </summary>
		public float TryingToEat(float value)
		{
			float eaten = System.Math.Min(value, itemData.currentFullness);
			itemData.currentFullness -= eaten;
			return eaten;
		}
	}
}
