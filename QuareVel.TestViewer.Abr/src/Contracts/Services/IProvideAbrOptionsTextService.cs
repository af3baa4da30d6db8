/*
 * Contract that turns a nullable encoded ABR options value into display text.
 */
namespace QuareVel.TestViewer.Abr.Contracts.Services
{
    public interface IProvideAbrOptionsTextService
    {
        string Get(int? encodedAbrOptions);
    }
}
