// Replaces the bought progress bar asset, which is not here: only the member the game's scripts
// call, written from that caller. It draws nothing.
using System;
using UnityEngine;

namespace ProgressBar
{
    public class ProgressBarBehaviour : MonoBehaviour
    {
        float value;

        /// <summary>Kept within 0..100.</summary>
        public float Value
        {
            get => value;
            set => this.value = Math.Clamp(value, 0, 100);
        }
    }
}
