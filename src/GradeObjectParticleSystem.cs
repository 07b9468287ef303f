/// <summary>
/// Shows one particle system per grade. InitObject sets up each prefab and hides its instance.
/// SetGrade then turns grade into a zero-based index (grade 3 shows the third entry) and shows only
/// that entry. A grade outside the list logs a warning and falls back to the first entry.
/// DisableAll hides every entry.
/// </summary>
public class GradeObjectParticleSystem : GradeObjectTemplate<PrefabParticleSystem>
{
    // Use this for initialization
    public override void InitObject()
    {
        for (var i = 0; i < this.gradeObjectList.Length; i++)
        {
            this.gradeObjectList[i].InitPrefab();
            this.gradeObjectList[i].Instance.gameObject.SetActive(false);
        }
    }

    public override void SetGrade(uint grade)
    {
        var idx = (int)grade - 1;
        if (!this.IsValidIndex(idx))
        {
            idx = 0;
            MafiaDebug.Debug.LogWarning(string.Format("GradeObjectParticleSystem - Invalid grade {0}", grade));
        }

        for (var i = 0; i < this.gradeObjectList.Length; i++)
        {
            this.gradeObjectList[i].Instance.gameObject.SetActive(i == idx);
        }
    }

    public void DisableAll()
    {
        for (var i = 0; i < this.gradeObjectList.Length; i++)
        {
            this.gradeObjectList[i].Instance.gameObject.SetActive(false);
        }
    }
}
