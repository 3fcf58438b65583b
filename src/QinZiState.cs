/// <summary>
/// The screens of the parent-and-child panel, numbered from 1 in the order of QinZiTreeStateObj.
/// </summary>
public enum QinZiState
{
    REGULATION = 1,
    GOAL,
    RESULT,
}
