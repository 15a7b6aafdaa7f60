/*
 * Serializable holder for three integer IDs: enter, exit and down.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.UI
{
    [Serializable]
    public class ActionIDs 
    {
        public int enter;
        public int exit;
        public int down;
    }
}
