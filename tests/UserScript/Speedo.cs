using UnityEngine;

public class Speedo : MonoBehaviour { public AntaresInterpolator speed; }
