/*
 * Serializable min and max integers, so a range can be edited in the Inspector.
 */
using System;
using UnityEngine;

namespace DTO
{
		[Serializable]
		public class ValueRangeForRandom
		{
				
				public int MinValue;
				public int MaxValue;
		
				
		}
}
