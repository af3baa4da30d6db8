namespace QuareVel.ANNA.Application.MessageHub.Model.Test;

/// <summary>
/// Category values Cat1 and Cat2 carry no meaning in the code here; Radio has its own icon.
/// </summary>
public enum TestCategory
{
    Cat1,
    Cat2,
    Radio
}
