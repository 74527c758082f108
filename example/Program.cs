// The start: does the Unity editor's and player's part for the scripts in src/ (see README).
using System;
using UnityEngine;

static partial class Scenes
{
    static void Main(string[] args) { }
}
