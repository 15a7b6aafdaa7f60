using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utilities {
    
    /**
	 * You cannot StartCoroutine() outside of a MonoBehaviour. CoroutineCreator
	 * queues coroutines from anywhere and starts one of them each frame
	 * within a MonoBehaviour.
	 * 
	 * Usage:
	 * 
	 * IEnumerator CallMe () {
	 * 	yield return null;
	 * }
	 * 
	 * CoroutineCreator.CreateCoroutine(CallMe());
	 */
    public class CoroutineCreator : MonoBehaviour {
        
        /// <summary>
        /// A stack, so the most recently queued coroutine starts first.
        /// </summary>
        private static Stack<IEnumerator> coroutines;
        
        /// <summary>
        /// Nothing starts until some CoroutineCreator in the scene runs Update.
        /// </summary>
        public static void CreateCoroutine(IEnumerator coroutine) {
            if (coroutines == null) {
                coroutines = new Stack<IEnumerator>();
            }
            
            coroutines.Push(coroutine);
        }
        
        void Update () {
            if (coroutines == null || coroutines.Count == 0) {
                return;
            }
            
            // Starts at most one queued coroutine per frame for each active instance.
            StartCoroutine(coroutines.Pop());
        }
    }
}
