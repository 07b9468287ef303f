/*
 * Base class whose SetGrade does nothing; subclasses restyle themselves for a grade.
 */
using UnityEngine;

public class MafiaUIGrade : MonoBehaviour {
    public virtual void SetGrade(uint grade)
    {

    }
}
