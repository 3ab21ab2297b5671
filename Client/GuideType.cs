/// <summary>
/// Enumerates tutorial guide kinds, with NonGuide as the last value, six.
/// </summary>
public enum GuideType
{
    MoveGuide = 0,
    StarBoxGuide = 1,
    StarGuide = 2,
    QuestionBoxGuide = 3,
    EnemyGuide = 4,
    FinishGuide = 5,
    NonGuide = 6
}
