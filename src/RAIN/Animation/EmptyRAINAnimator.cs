/*
 * RAIN animator that does nothing: it lists no states, reports nothing playing, refuses every
 * start and stop, and its animation and IK updates are empty.
 */
using UnityEngine;
using System.Collections.Generic;
using RAIN.Serialization;

namespace RAIN.Animation {
	[RAINSerializableClass]
	public class EmptyRAINAnimator : RAINAnimator {
		public EmptyRAINAnimator() {
			
		}
		
		/// <summary>
		/// Returns null rather than an empty list, so callers must handle null.
		/// </summary>
		public override List<string> GetStates() {
			return null;
		}
		
		public override bool IsStatePlaying(string aStateName) {
			return false;
		}
		
		public override bool StartState(string aStateName) {
			return false;
		}
		
		public override bool StopState(string aStateName) {
			return false;
		}
		
		public override void UpdateAnimation() {
			
		}
		
		public override void UpdateIK(int aLayerIndex) {
			
		}
	}
}
