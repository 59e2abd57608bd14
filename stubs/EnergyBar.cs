// Stand-in for the EnergyBar UI package: a bar that holds its value.
using UnityEngine;

public class EnergyBar : MonoBehaviour
{
    public float ValueF;
}
