/*
 * Names two effect kinds: a plasma gun and a plasma beam.
 */
using UnityEngine;

public enum F3DFXType { PlasmaGun, PlasmaBeam };
