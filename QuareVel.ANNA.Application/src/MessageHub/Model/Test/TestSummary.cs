/*
 * Five summary identifiers whose values run from zero to four.
 */
namespace QuareVel.ANNA.Application.MessageHub.Model.Test;

public enum TestSummary
{
    Summary,
    Summary2,
    Summary3,
    Summary4,
    Summary5
}
