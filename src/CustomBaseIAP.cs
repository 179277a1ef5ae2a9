/*
 * Subclass of IAP that declares no members of its own.
 */
using UnityEngine;
using GalberioLibs;

public class CustomBaseIAP : IAP {
}
