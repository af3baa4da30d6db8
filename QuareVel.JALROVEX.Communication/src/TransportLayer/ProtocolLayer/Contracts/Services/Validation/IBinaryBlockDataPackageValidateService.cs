using QuareVel.Infrastructure.Annotations;

using QuareVel.JALROVEX.Communication.ApplicationLayer.CommandManagement.Model;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.DataPackage;
using QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Model.Validation;

namespace QuareVel.JALROVEX.Communication.TransportLayer.ProtocolLayer.Contracts.Services.Validation
{
    /// <summary>
    /// Defines a service that checks a package against the command it should carry. Callers must
    /// not pass null for the command or the package. The direction flag defaults to true, so a call
    /// without it treats the package as incoming to the application; pass false explicitly when
    /// checking a package built for sending.
    /// </summary>
    public interface IBinaryBlockDataPackageValidateService
    {
        /// <summary>
        /// <see cref="Validate"/> check if a given validation package instance contains valid data.
        /// </summary>
        /// <param name="deviceCommand">
        /// The concrete command that the validation package instance should contain.
        /// Attention: This should be never be <c>null</c>, because this would cause an exception.
        /// </param>
        /// <param name="validationPackage">
        /// The package to validate. Attention: This should be never be <c>null</c>, because this
        /// would cause an exception.
        /// </param>
        /// <param name="incommingPackage">
        /// A value indication the package flow:
        /// - <c>true</c>, if the package is an incoming package to application.
        /// -<c>false</c>, if the package is an outgoing package from the application.
        /// </param>
        /// <returns>
        /// A value of <see cref="DataPackageValidationResult"/> indicating the actual validation result.
        /// </returns>
        DataPackageValidationResult Validate([NotNull] DeviceCommand deviceCommand, [NotNull] BinaryBlockDataPackage validationPackage, bool incommingPackage = true);
    }
}
