/*
 * Turns a batch of test records into Noah Action objects: ConvertToNoah sorts tests into acoustic
 * immittance, audiogram and remaining tests, and each kind goes through its own builder.
 * Immittance tests are split by ear and calendar day and combined into per-day immittance actions,
 * audiograms are handed as a batch to the audiogram converter, and every other test becomes its
 * own action carrying only private data. All builders start from CreateNoahAction, which stamps
 * the registered device type and an optional action group time. Public data comes from the Noah
 * XML serializer and private data from the customized serializer, so each action carries both the
 * standard structure and the source test records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Himsa.Noah.Modules;
using QuareVel.AudiologyTestManagement.Contracts.Model;
using QuareVel.AudiologyTestManagement.Contracts.Services;
using QuareVel.AudiologyTestManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Enums;
using QuareVel.FlashDataManagement.Model;
using QuareVel.AudiologyTestManagement.Model.Etf;
using QuareVel.AudiologyTestManagement.Model.Pta;
using QuareVel.AudiologyTestManagement.Model.Reflex;
using QuareVel.AudiologyTestManagement.Model.Tymp;
using QuareVel.Connectivity.Noah.Contracts.Services;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter;
using QuareVel.Connectivity.Noah.Contracts.Services.Converter.NoahXml;
using QuareVel.Connectivity.Noah.Contracts.Services.Serialization;
using QuareVel.Connectivity.Noah.Contracts.Services.Verification;
using QuareVel.Connectivity.Noah.Model.NoahAudiogram;
using QuareVel.Connectivity.Noah.Model.NoahImpedance;
using QuareVel.Infrastructure.Annotations;
using QuareVel.Calendar.Contracts.Services;
using QuareVel.Infrastructure.Logging.Contracts.Services;
using QuareVel.Infrastructure.Logging.Services;
using QuareVel.Infrastructure.Logging.Model;
using Action = Himsa.Noah.Modules.Action;

namespace QuareVel.Connectivity.Noah.Services.Noah.Converter
{
  /// <summary>
  /// Holds no per-call state: every field is set once in the constructor, so one instance can serve
  /// repeated conversions, and each call builds its own lists.
  /// </summary>
  public class CybeVoToNoahActionConverterService : IExternalTestToNoahActionConverterService
  {
    /// <summary>
    /// One static logger is shared by all instances; conversion failures are logged here and then
    /// rethrown to the caller.
    /// </summary>
    private static readonly ILogger Logger = LogFactory.Instance.Create(Log.DataExchange);
    private readonly IProvideNoahRegistrationInformationService _noahRegistrationProviderService;
    private readonly INoahAudiogramDataConverterService _noahAudiogramConverterService;
    private readonly INoahTympDataConverterService _noahTympConverterService;
    private readonly INoahReflexRecordConverterService _noahReflexConverterService;
    private readonly INoahReflexDecayRecordConverterService _noahReflexDecayConverterService;
    private readonly INoahEtfNonPerforatedRecordConverterService _noahEtfNonPerforatedRecordConverterService;
    private readonly INoahEtfPerforatedRecordConverterService _noahEtfPerforatedRecordConverterService;
    private readonly IProvideNoahCustomizedSerializationService _noahCustomizedSerializedService;
    private readonly IProvideNoahXmlSerializationService _noahPublicDataSerializationService;
    private readonly IProvideTestNameService _testNameService;
    private readonly IProvideDateTimeInformation _dateTimeService;
    private readonly IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce _supportedNoahAcousticImmittanceTestVerificationService;
    private readonly IVerifyAudiogramTestTypeIsSupportedByNoahService _supportedNoahAudiogramTestVerificationService;

    /// <summary>
    /// Every dependency is required, and a null argument throws ArgumentNullException before any
    /// field is assigned, so a constructed instance never holds a null service.
    /// </summary>
    public CybeVoToNoahActionConverterService(
        [NotNull] IProvideNoahRegistrationInformationService noahRegistrationProviderService,
        [NotNull] INoahAudiogramDataConverterService noahAudiogramConverterService,
        [NotNull] INoahTympDataConverterService noahTympConverterService,
        [NotNull] INoahReflexRecordConverterService noahReflexConverterService,
        [NotNull] INoahReflexDecayRecordConverterService noahReflexDecayConverterService,
        [NotNull] INoahEtfNonPerforatedRecordConverterService noahEtfNonPerforatedRecordConverterService,
        [NotNull] INoahEtfPerforatedRecordConverterService noahEtfPerforatedRecordConverterService,
        [NotNull] IProvideNoahCustomizedSerializationService noahCustomizedSerializedService,
        [NotNull] IProvideNoahXmlSerializationService noahPublicDataSerializationService,
        [NotNull] IProvideTestNameService testNameService,
        [NotNull] IProvideDateTimeInformation dateTimeService,
        [NotNull] IVerifyAccousticImmettanceTestTypeIsSupportedByNoahSerivce supportedNoahAcousticImmittanceTestVerificationService,
        [NotNull] IVerifyAudiogramTestTypeIsSupportedByNoahService supportedNoahAudiogramTestVerificationService)
    {
      if (noahRegistrationProviderService == null)
        throw new ArgumentNullException(nameof(noahRegistrationProviderService));
      if (noahAudiogramConverterService == null)
        throw new ArgumentNullException(nameof(noahAudiogramConverterService));
      if (noahTympConverterService == null)
        throw new ArgumentNullException(nameof(noahTympConverterService));
      if (noahReflexConverterService == null)
        throw new ArgumentNullException(nameof(noahReflexConverterService));
      if (noahReflexDecayConverterService == null)
        throw new ArgumentNullException(nameof(noahReflexDecayConverterService));
      if (noahEtfNonPerforatedRecordConverterService == null)
        throw new ArgumentNullException(nameof(noahEtfNonPerforatedRecordConverterService));
      if (noahEtfPerforatedRecordConverterService == null)
        throw new ArgumentNullException(nameof(noahEtfPerforatedRecordConverterService));
      if (noahCustomizedSerializedService == null)
        throw new ArgumentNullException(nameof(noahCustomizedSerializedService));
      if (noahPublicDataSerializationService == null)
        throw new ArgumentNullException(nameof(noahPublicDataSerializationService));
      if (testNameService == null)
        throw new ArgumentNullException(nameof(testNameService));
      if (dateTimeService == null)
        throw new ArgumentNullException(nameof(dateTimeService));
      if (supportedNoahAcousticImmittanceTestVerificationService == null)
        throw new ArgumentNullException(nameof(supportedNoahAcousticImmittanceTestVerificationService));
      if (supportedNoahAudiogramTestVerificationService == null)
        throw new ArgumentNullException(nameof(supportedNoahAudiogramTestVerificationService));

      _noahRegistrationProviderService = noahRegistrationProviderService;
      _noahAudiogramConverterService = noahAudiogramConverterService;
      _noahTympConverterService = noahTympConverterService;
      _noahReflexConverterService = noahReflexConverterService;
      _noahReflexDecayConverterService = noahReflexDecayConverterService;
      _noahEtfNonPerforatedRecordConverterService = noahEtfNonPerforatedRecordConverterService;
      _noahEtfPerforatedRecordConverterService = noahEtfPerforatedRecordConverterService;
      _noahCustomizedSerializedService = noahCustomizedSerializedService;
      _noahPublicDataSerializationService = noahPublicDataSerializationService;
      _testNameService = testNameService;
      _dateTimeService = dateTimeService;
      _supportedNoahAcousticImmittanceTestVerificationService = supportedNoahAcousticImmittanceTestVerificationService;
      _supportedNoahAudiogramTestVerificationService = supportedNoahAudiogramTestVerificationService;
    }

    /// <summary>
    /// Output order is right-ear immittance actions, left-ear immittance actions, audiogram
    /// actions, then one action per remaining test. T is not used in the body. A failure in the
    /// immittance or audiogram part is logged and rethrown, so the caller gets either all actions
    /// or an exception.
    /// </summary>
    public IEnumerable<Action> ConvertToNoah<T>(IEnumerable<ITestInformation> testDetailInformationList) where T : class
    {
      // The input is materialized once so it can be filtered several times without enumerating the
      // source again.
      List<ITestInformation> testList = testDetailInformationList.ToList();
      List<Action> convertedActions = new List<Action>();
      // Membership is decided only by the verification service; the same list is reused later to
      // mark these tests as supported.
      List<ITestInformation> accousticImmettanceTests = testList.Where(t => _supportedNoahAcousticImmittanceTestVerificationService.IsAccousticImmittanceTest(t)).ToList();
      if (accousticImmettanceTests.Any())
      {
        try
        {
          // Only RightEar and LeftEar tests are grouped, so an immittance test with any other ear
          // code, or with no timestamp, yields no immittance action. Its Id is still counted as
          // supported, so it does not reach the non-native path either.
          IEnumerable<IGrouping<DateTime, ITestInformation>> rightEarTestListsGroupedByEarObjectAndTestDay = GetTestListGroupedByDate(accousticImmettanceTests.Where(t => t.Ear == DeviceEarCode.RightEar).ToList());
          IEnumerable<IGrouping<DateTime, ITestInformation>> leftEarTestListsGroupedByEarObjectAndTestDay = GetTestListGroupedByDate(accousticImmettanceTests.Where(t => t.Ear == DeviceEarCode.LeftEar).ToList());

          // Both ears share this single timestamp as their action group, so all immittance actions
          // from one call are grouped together.
          DateTime noahActionGroup = _dateTimeService.Now;

          // ToList forces the builder to run inside the try block, so its exceptions are logged by
          // the catch below.
          var noahRightActions = CreateNoahActionsForAcousticImmittanceTests(TestObject.RightEar, noahActionGroup, rightEarTestListsGroupedByEarObjectAndTestDay).ToList();
          var noahLeftActions = CreateNoahActionsForAcousticImmittanceTests(TestObject.LeftEar, noahActionGroup, leftEarTestListsGroupedByEarObjectAndTestDay).ToList();

          if (noahRightActions.Any())
          {
            convertedActions.AddRange(noahRightActions);
          }

          if (noahLeftActions.Any())
          {
            convertedActions.AddRange(noahLeftActions);
          }
        }
        catch (Exception ex)
        {
          Logger.Error(ex, "Failure while converting PATH tests to TYMPs");
          throw;
        }
      }

      // Cast throws InvalidCastException for any test the verifier accepts as an audiogram that is
      // not a PtaTestInformation; that exception is logged and rethrown by the catch.
      List<PtaTestInformation> audiogramTests = testList.Where(t => _supportedNoahAudiogramTestVerificationService.IsAudiogramTest(t)).Cast<PtaTestInformation>().ToList();
      if (audiogramTests.Any())
      {
        try
        {
          // Audiograms read the clock separately, so their action group time can differ from the
          // one used for immittance actions.
          DateTime noahActionGroup = _dateTimeService.Now;
          var noahActions = CreateNoahActionsForAudiograms(noahActionGroup, audiogramTests)?.ToList();
          if (noahActions?.Any() ?? false)
          {
            convertedActions.AddRange(noahActions);
          }
        }
        catch (Exception ex)
        {
          Logger.Error(ex, "Failure while converting PATH tests to Audiograms");
          throw;
        }
      }

      // determine unsupported tests that cannot be covert to native NOAH tests
      var idsOfSupportedTests = new List<Guid>();
      // Ids of both supported groups are collected so the remainder can be found by Id and not by
      // reference; any test sharing an Id with a supported test is therefore excluded as well.
      if (accousticImmettanceTests.Any())
      {
        idsOfSupportedTests.AddRange(accousticImmettanceTests.Select(ait => ait.Id));
      }
      if (audiogramTests.Any())
      {
        idsOfSupportedTests.AddRange(audiogramTests.Select(ait => ait.Id));
      }
      List<ITestInformation> unsupportedTests = testList.Where(t => !idsOfSupportedTests.Contains(t.Id)).ToList();
      if (unsupportedTests.Any())
      {
        // A null action group is passed, so these actions get no ActionGroup value from
        // CreateNoahAction.
        var noahActions = CreateNoahActionsForNonNativeNoahTests(null, unsupportedTests).ToList();
        if (noahActions.Any())
        {
          convertedActions.AddRange(noahActions);
        }
      }

      return convertedActions;
    }

    /// <summary>
    /// Always returns a list, empty when there are no day groups. Each day group yields one main
    /// action plus one extra action for each surplus ETF test.
    /// </summary>
    [NotNull]
    private IEnumerable<Action> CreateNoahActionsForAcousticImmittanceTests(TestObject ear, DateTime noahActionGroup, [NotNull] IEnumerable<IGrouping<DateTime, ITestInformation>> accousticImmettanceTests)
    {
      if (accousticImmettanceTests == null) throw new ArgumentNullException(nameof(accousticImmettanceTests));

      // Only the two single-ear values are accepted, because the Noah data type code below is
      // chosen per ear.
      if ((ear != TestObject.RightEar) && (ear != TestObject.LeftEar)) throw new ArgumentOutOfRangeException(nameof(ear));

      List<Action> actions = new List<Action>();

      List<IGrouping<DateTime, ITestInformation>> accousticImmettanceTestsList = accousticImmettanceTests.ToList();
      if (!accousticImmettanceTestsList.Any())
      {
        return actions;
      }

      // Days come out in the order their first test appears in the input, since GroupBy keeps that
      // order.
      foreach (IGrouping<DateTime, ITestInformation> testListCurrentGroup in accousticImmettanceTestsList)
      {
        var noahTympTests = new List<Tuple<TympanogramTest_Type, ITestInformation>>();
        var noahEtfNonPerforatedTests = new List<Tuple<EustachianTubeFunctionIntactEarDrumTest, ITestInformation>>();
        var noahEtfPerforatedTests = new List<Tuple<EustachianTubeFunctionPerforatedEarDrumTest, ITestInformation>>();
        var noahReflexTests = new List<Tuple<IEnumerable<ReflexTest_Type>, ITestInformation>>();

        // Sorting newest first makes the tymp and reflex arrays in the main action run from newest
        // to oldest, and makes LastOrDefault below pick the earliest ETF test.
        var testPerDayOrderedByCreationTime = testListCurrentGroup.OrderByDescending(t => t.TestTimeStamp).ToList();
        foreach (var testGroupItem in testPerDayOrderedByCreationTime)
        {
          // The type code selects the converter, and the record must also have the matching CLR
          // type, otherwise InvalidOperationException ends the whole conversion. A record whose
          // code matches none of these five checks is skipped silently.
          if (testGroupItem.TestTypeCode == FlashDataRecordIdentifiers.TympRecord)
          {
            if (!(testGroupItem is TympTestInformation tympTestInformation))
            {
              throw new InvalidOperationException($"A test is defined with type code {testGroupItem.TestTypeCode} but not of the expected type {nameof(TympTestInformation)}");
            }
            var noahTest = _noahTympConverterService.ConvertTest(tympTestInformation);
            noahTympTests.Add(new Tuple<TympanogramTest_Type, ITestInformation>(noahTest, tympTestInformation));
          }
          // Non-perforated ETF records are expected as TympTestInformation, the same type as tymp
          // records, and not as EtfTestInformation.
          if (testGroupItem.TestTypeCode == FlashDataRecordIdentifiers.EtfNonPerforatedRecord)
          {
            if (!(testGroupItem is TympTestInformation tympTestInformation))
            {
              throw new InvalidOperationException($"A test is defined with type code {testGroupItem.TestTypeCode} but not of the expected type {nameof(TympTestInformation)}");
            }
            var etfNonPerforatedTest = _noahEtfNonPerforatedRecordConverterService.ConvertTest(tympTestInformation);
            noahEtfNonPerforatedTests.Add(new Tuple<EustachianTubeFunctionIntactEarDrumTest, ITestInformation>(etfNonPerforatedTest, tympTestInformation));
          }
          if (testGroupItem.TestTypeCode == FlashDataRecordIdentifiers.EtfPerforatedRecord)
          {
            if (!(testGroupItem is EtfTestInformation etfTestInformation))
            {
              throw new InvalidOperationException($"A test is defined with type code {testGroupItem.TestTypeCode} but not of the expected type {nameof(TympTestInformation)}");
            }
            var etfPerforatedTest = _noahEtfPerforatedRecordConverterService.ConvertTest(etfTestInformation);
            noahEtfPerforatedTests.Add(new Tuple<EustachianTubeFunctionPerforatedEarDrumTest, ITestInformation>(etfPerforatedTest, etfTestInformation));
          }

          if (testGroupItem.TestTypeCode == FlashDataRecordIdentifiers.ReflexRecord)
          {
            if (!(testGroupItem is ReflexTestInformation reflexTestInformation))
            {
              throw new InvalidOperationException($"A test is defined with type code {testGroupItem.TestTypeCode} but not of the expected type {nameof(TympTestInformation)}");
            }
            // Only reflex conversions that produce at least one ReflexTest_Type are kept, so an
            // empty result adds neither public nor private data.
            var noahTests = _noahReflexConverterService.ConvertTest(reflexTestInformation).ToList();
            if (noahTests.Any())
            {
              noahReflexTests.Add(new Tuple<IEnumerable<ReflexTest_Type>, ITestInformation>(noahTests, reflexTestInformation));
            }
          }
          // Decay records go to their own converter but join the same reflex list, so they share
          // the ReflexTest array of the day action.
          if (testGroupItem.TestTypeCode == FlashDataRecordIdentifiers.ReflexDecayRecord)
          {
            if (!(testGroupItem is ReflexTestInformation reflexDecayTestInformation))
            {
              throw new InvalidOperationException($"A test is defined with type code {testGroupItem.TestTypeCode} but not of the expected type {nameof(TympTestInformation)}");
            }
            var noahTests = _noahReflexDecayConverterService.ConvertTest(reflexDecayTestInformation).ToList();
            if (noahTests.Any())
            {
              noahReflexTests.Add(new Tuple<IEnumerable<ReflexTest_Type>, ITestInformation>(noahTests, reflexDecayTestInformation));
            }
          }
        }

        // Because the list is newest first, LastOrDefault returns the earliest ETF test of the
        // day; the result is null when the day has none of that kind.
        var firstEtfNonPerforatedTest = noahEtfNonPerforatedTests.LastOrDefault();
        var firstEtfPerforatedTest = noahEtfPerforatedTests.LastOrDefault();
        var firstDayAction = CreateSingleNoahImmittanceAction(ear, noahActionGroup, noahTympTests, noahReflexTests, firstEtfNonPerforatedTest, firstEtfPerforatedTest);
        if (firstDayAction != null)
        {
          actions.Add(firstDayAction);
        }

        // Every other ETF test of the day is kept for extra actions, still newest first. Removal
        // is by Id, so a duplicate Id of the chosen test is dropped too.
        var remainingNoahEtfNonPerforatedTests = noahEtfNonPerforatedTests.Where(x => x?.Item2?.Id != firstEtfNonPerforatedTest?.Item2?.Id).ToList();
        var remainingNoahEtfPerforatedTests = noahEtfPerforatedTests.Where(x => x?.Item2?.Id != firstEtfPerforatedTest?.Item2?.Id).ToList();
        // Extras are paired by index. Example: non-perforated C, B, A (newest first) and one
        // perforated P give a main action with A and P, then an action with C alone and an action
        // with B alone.
        var maxRemainingTestCount = Math.Max(remainingNoahEtfNonPerforatedTests.Count,remainingNoahEtfPerforatedTests.Count);
        for (int i = 0; i < maxRemainingTestCount; i++)
        {
          Tuple<EustachianTubeFunctionIntactEarDrumTest, ITestInformation> noahEtfNonPerforated = null;
          Tuple<EustachianTubeFunctionPerforatedEarDrumTest, ITestInformation> noahEtfPerforated = null;

          if (i < remainingNoahEtfNonPerforatedTests.Count)
          {
            noahEtfNonPerforated = remainingNoahEtfNonPerforatedTests[i];
          }
          if (i < remainingNoahEtfPerforatedTests.Count)
          {
            noahEtfPerforated = remainingNoahEtfPerforatedTests[i];
          }

          // Extra actions carry no tymp or reflex data; those stay in the main day action only.
          if ((noahEtfNonPerforated != null) || (noahEtfPerforated != null))
          {
            var remainingDayAction = CreateSingleNoahImmittanceAction(ear, noahActionGroup, null, null, noahEtfNonPerforated, noahEtfPerforated);
            if (remainingDayAction != null)
            {
              actions.Add(remainingDayAction);
            }
          }
        }
      }
      return actions;
    }

    /// <summary>
    /// Builds one immittance action for one ear: the converted Noah objects go into the public
    /// data, and the matching source tests, in the same order, go into the private data. Any of the
    /// collections may be null, and its part is then left empty.
    /// </summary>
    private Action CreateSingleNoahImmittanceAction(
    TestObject ear,
    DateTime noahActionGroup,
    [CanBeNull] List<Tuple<TympanogramTest_Type, ITestInformation>> noahTympTests,
    [CanBeNull] List<Tuple<IEnumerable<ReflexTest_Type>,ITestInformation>> reflexTests,
    [CanBeNull] Tuple<EustachianTubeFunctionIntactEarDrumTest, ITestInformation> etfNonPerforated,
    [CanBeNull] Tuple<EustachianTubeFunctionPerforatedEarDrumTest, ITestInformation> etfPerforated)
    {
        Action dayAction = CreateNoahAction(noahActionGroup);
      dayAction.Description = "Immittance";

      // Right ear uses data type code 15 and left ear code 16, both with format 501.
      switch (ear)
      {
        case TestObject.RightEar:
          dayAction.DataType = new DataType { Code = 15, Format = 501, FormatExt = 0 };
          break;
        case TestObject.LeftEar:
          dayAction.DataType = new DataType { Code = 16, Format = 501, FormatExt = 0 };
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(ear), ear, null);
      }

      // A null tymp or reflex list leaves that array null rather than empty; reflex arrays of
      // several records are flattened into one array.
      var item = new AcousticImmittanceAssessment
      {
        TympanogramTest = noahTympTests?.Select(x => x.Item1).ToArray(),
        ReflexTest = reflexTests?.SelectMany(x => x.Item1).ToArray(),
        EustachianTubeFunctionIntactEarDrumTest = etfNonPerforated?.Item1,
        EustachianTubeFunctionPerforatedEarDrumTest = etfPerforated?.Item1
      };

      // Public data holds the serialized AcousticImmittanceAssessment, while private data below
      // holds the source test records.
      var publicData = _noahPublicDataSerializationService.Serialize(item);
      dayAction.SetPublicData(publicData);

      // Private data lists the source tests in the order tymps, reflexes, non-perforated ETF,
      // perforated ETF, so the original records can be stored next to the Noah structure.
      var immittancePrivateDataTestList = new List<ITestInformation>();

      if (noahTympTests?.Any() ?? false)
      {
        immittancePrivateDataTestList.AddRange(noahTympTests.Select(x => x.Item2));
      }
      if (reflexTests?.Any() ?? false)
      {
        immittancePrivateDataTestList.AddRange(reflexTests.Select(x => x.Item2));
      }

      if (etfNonPerforated?.Item2 != null)
      {
        immittancePrivateDataTestList.Add(etfNonPerforated.Item2);
      }
      if (etfPerforated?.Item2 != null)
      {
        immittancePrivateDataTestList.Add(etfPerforated.Item2);
      }

      var privateData = _noahCustomizedSerializedService.SerializeMultipleTests(immittancePrivateDataTestList);
      dayAction.SetPrivateData(privateData);

      return dayAction;
    }

    /// <summary>
    /// Returns an empty list when no test has a timestamp; otherwise one action per group returned
    /// by the audiogram converter, each checked by ValidateData before it is added.
    /// </summary>
    private IEnumerable<Action> CreateNoahActionsForAudiograms(DateTime noahActionGroup, [NotNull] IEnumerable<PtaTestInformation> audiogramTests)
    {
      if (audiogramTests == null) throw new ArgumentNullException(nameof(audiogramTests));

      List<Action> actions = new List<Action>(); 

      // Tests without a timestamp are dropped here, and the rest are passed to the converter
      // oldest first.
      var testList = audiogramTests.Where(pta => pta.TestTimeStamp != null).OrderBy(pta => pta.TestTimeStamp.Value).ToList();

      if (!testList.Any())
      {
        return actions;
      }

      // Each tuple pairs one converted audiogram with the source tests it was built from; those
      // tests become that action's private data.
      IEnumerable<Tuple<HIMSAAudiometricStandard, IEnumerable<ITestInformation>>> converationResult = _noahAudiogramConverterService.ConvertPtaTestsToNoah(testList);
      foreach (var x in converationResult)
      {
        Action action = CreateNoahAction(noahActionGroup);
        action.Description = "Audiogram";
        action.DataType = new DataType { Code = 1, Format = 502, FormatExt = 0};

        var publicData = _noahPublicDataSerializationService.Serialize(x.Item1);
        action.SetPublicData(publicData);

        var privateData = _noahCustomizedSerializedService.SerializeMultipleTests(x.Item2);
        action.SetPrivateData(privateData);

        // A validation failure is logged and rethrown, so one invalid audiogram stops the whole
        // call; ConvertToNoah logs it a second time.
        try
        {
          action.ValidateData();
        }
        catch (Exception ex)
        {
          Logger.Error(ex, "Failure while running NOAH data validation.");
          throw;
        }

        actions.Add(action);
      }

      return actions;
    }

    /// <summary>
    /// Every test with a timestamp becomes its own action with private data only and no public
    /// data, ordered oldest first; tests without a timestamp produce no action.
    /// </summary>
    private IEnumerable<Action> CreateNoahActionsForNonNativeNoahTests([CanBeNull] DateTime? noahActionGroup, [NotNull] IEnumerable<ITestInformation> nonNativeNoahTests)
    {
      if (nonNativeNoahTests == null) throw new ArgumentNullException(nameof(nonNativeNoahTests));

      List<Action> actions = new List<Action>();

      var tests = nonNativeNoahTests.Where(t => t.TestTimeStamp != null).OrderBy(t => t.TestTimeStamp.Value).ToList();

      if (!tests.Any())
      {
        return actions;
      }

      foreach (ITestInformation test in tests)
      {
        if (test == null)
        {
          continue;
        }

        Action noahAction = CreateNoahAction(noahActionGroup);
        // The description comes from the test name service, which is given the test's name, type
        // code and type.
        noahAction.Description = _testNameService.GetTestNameByOrderedPreferedCriteria(test.TestName, test.TestTypeCode, test.TestType);

        // Right ear maps to code 125; left and both ears map to 126. Any other ear code sets no
        // DataType here.
        if (test.Ear == DeviceEarCode.RightEar)
        {
          noahAction.DataType = new DataType { Code = 125 };
        }

        if (test.Ear == DeviceEarCode.LeftEar || test.Ear == DeviceEarCode.BothEars)
        {
          noahAction.DataType = new DataType { Code = 126 };
        }

        // Each test is serialized alone, unlike the immittance and audiogram actions, which store
        // several tests together.
        var privateData = _noahCustomizedSerializedService.SerializeSingleTest(test);
        noahAction.SetPrivateData(privateData);

        actions.Add(noahAction);
      }


      return actions;
    }

    /// <summary>
    /// Groups by calendar date only, so two tests on the same day at different times land in one
    /// group; tests without a timestamp are left out.
    /// </summary>
    private IEnumerable<IGrouping<DateTime, ITestInformation>> GetTestListGroupedByDate([NotNull] List<ITestInformation> testList)
    {
      // ToList evaluates the grouping at once, so later changes to testList do not affect the
      // groups.
      var result = testList
                   .Where(x => x.TestTimeStamp != null)
                   .GroupBy(x => x.TestTimeStamp.Value.Date).ToList();
      return result;
    }

    /// <summary>
    /// Shared starting point for every action this class builds; callers then set Description,
    /// DataType and the data blocks.
    /// </summary>
    private Action CreateNoahAction([CanBeNull] DateTime? actionTimeStamp)
    {
      // Registration data is fetched for each new action, not cached, so each action uses whatever
      // the provider returns at that moment.
      RegistrationData registrationData = _noahRegistrationProviderService.Get();
      var result = new Action
      {
        DeviceType = (short)registrationData.ManufacturerModuleId
      };

      // When no timestamp is given, ActionGroup keeps the default value of a new Action.
      if (actionTimeStamp.HasValue)
      {
        result.ActionGroup = actionTimeStamp.Value;
      }
      
      return result;
    }
  }
}
