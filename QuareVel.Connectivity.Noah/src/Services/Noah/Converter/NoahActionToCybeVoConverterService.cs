/*
 * Turns a Noah action wrapper into test entities for the application. ConvertFromNoah checks that
 * the input is a NoahActionInformation carrying an action and reads the first two bytes of the
 * action's private data as a type prefix. It hands the whole byte array to the injected
 * deserialization service: a non-zero prefix goes to DeserializeSingleTest, a zero prefix to
 * DeserializeMultipleTests. Session date, action id, grouping date, description, initials and
 * creation date are passed along unchanged.
 */
using System;
using System.Collections.Generic;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Connectivity.Noah.Contracts.Services.Serialization;
using QuareVel.Connectivity.Noah.Model;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Nora.Connectivity.Model;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter
{
    /// <summary>
    /// Provides conversion from Noah action to session information.
    /// </summary>
    public class NoahActionToCybeVoConverterService : IConvertTestFromNoahService
    {
        #region - Ctor(s) -

        /// <summary>
        /// Does all decoding of the private data; this class only chooses between the single and
        /// multiple paths.
        /// </summary>
        private readonly IProvideNoahCustomizedDeserializationService _entityDeserializationService;

        /// <summary>
        /// Initializes a new instance of the <see cref="NoahActionToCybeVoConverterService"/> class.
        /// </summary>
        /// <param name="entityDeserializationService">An instance of the <see cref="IProvideNoahCustomizedDeserializationService" /> implementation to use.</param>
        /// <exception cref="System.ArgumentNullException">entityDeserializationService</exception>
        public NoahActionToCybeVoConverterService([NotNull] IProvideNoahCustomizedDeserializationService entityDeserializationService)
        {
            if (entityDeserializationService == null) throw new ArgumentNullException(nameof(entityDeserializationService));

            _entityDeserializationService = entityDeserializationService;
        }

        #endregion

        #region - Implementation of IConvertTestFromNoahService -

        /// <summary>
        /// Converts entity received from Noah to internal entity.
        /// </summary>
        /// <exception cref="System.ArgumentNullException">externalAction</exception>
        /// <exception cref="NotSupportedException"></exception>
        public IEnumerable<NoraTestEntity> ConvertFromNoah<T>(T externalAction) where T : class
        {
            if (externalAction == null) throw new ArgumentNullException(nameof(externalAction));

            var noahActionContent = externalAction as NoahActionInformation;
            // Covers both a wrong runtime type, where the as cast gives null, and a wrapper
            // without an action; either becomes a NotSupportedException carrying the type name of
            // T.
            if (noahActionContent?.NoahAction == null)
            {
                throw new NotSupportedException($"{typeof(T)}");
            }

            var noahAction = noahActionContent.NoahAction;
            // Starts empty so that a null result from the single path still yields an empty
            // sequence rather than null.
            IEnumerable<NoraTestEntity> noraTestEntities = new List<NoraTestEntity>();
            var manufacturerPrivateData = noahAction.GetPrivateData();
            // BitConverter reads the prefix in the machine's byte order and throws if the array
            // has fewer than two bytes. A prefix of 0 is what SerializeMultipleTests writes, while
            // SerializeSingleTest writes the test's type code.
            var manufacturerDataType = BitConverter.ToUInt16(manufacturerPrivateData, 0);

            if (manufacturerDataType != 0)
            {
                // An ActionGroup left at DateTime.MinValue counts as unset, so the action's
                // creation date becomes the grouping date instead.
                var noraTestEntity = _entityDeserializationService.DeserializeSingleTest(noahActionContent.NoahSession.CreateDate, noahAction.Id,
                    noahAction.ActionGroup > DateTime.MinValue ? noahAction.ActionGroup : noahAction.CreateDate, noahAction.Description, noahAction.UserInitials,
                    noahAction.CreateDate, manufacturerPrivateData);

                if (noraTestEntity != null)
                {
                    noraTestEntities = new List<NoraTestEntity> { noraTestEntity };
                }
            }
            else
            {
                noraTestEntities = _entityDeserializationService.DeserializeMultipleTests(noahActionContent.NoahSession.CreateDate, noahAction.Id,
                    noahAction.ActionGroup > DateTime.MinValue ? noahAction.ActionGroup : noahAction.CreateDate, noahAction.Description, noahAction.UserInitials,
                    noahAction.CreateDate, manufacturerPrivateData);
            }

            return noraTestEntities;
        }

        #endregion
    }
}
