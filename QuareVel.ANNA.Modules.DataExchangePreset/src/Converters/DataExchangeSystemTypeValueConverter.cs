using QuareVel.ANNA.Modules.DataExchangePreset.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace QuareVel.ANNA.Modules.DataExchangePreset.Converters
{
	/// <summary>
	/// Provides a template conversion for data-exchange-system-type switching.
	/// </summary>
	public class DataExchangeSystemTypeTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Gets or sets the datatemplate for HiTrack.
		/// </summary>
		public DataTemplate HiTrackDataTemplate { get; set; }

		/// <summary>
		/// Gets or sets the datatemplate for OZ7.
		/// </summary>
		public DataTemplate Oz7DataTemplate { get; set; }

		/// <summary>
		/// Gets or sets the datatemplate for Audble.
		/// </summary>
		public DataTemplate AudbleDataTemplate { get; set; }

		/// <summary>
		/// Gets or sets the datatemplate for Xml (AnnaXimple).
		/// </summary>
		public DataTemplate XmlDataTemplate { get; set; }

		/// <summary>
		/// Gets or sets the datatemplate for Esp.
		/// </summary>
		public DataTemplate EspDataTemplate { get; set; }

		/// <summary>
		/// Gets or sets the datatemplate for BavariaSolronor.
		/// </summary>
		public DataTemplate BavariaSolronorDataTemplate { get; set; }

		/// <inheritdoc />
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Returns null for any other item type or for an unknown system type, so WPF falls
			// back to its default presentation.
			if (!(item is DataExchangePresetListViewItemModel dataExchangePresetItemModel))
				return null;

			var dataExchangeSystemTypeId = dataExchangePresetItemModel.DataExchangeSystemTypeId;
			if (dataExchangeSystemTypeId == Signatures.DataExchangeHiTrackCsv)
				return HiTrackDataTemplate;
			if (dataExchangeSystemTypeId == Signatures.DataExchangeOz7)
				return Oz7DataTemplate;
			if (dataExchangeSystemTypeId == Signatures.DataExchangeAnnaXimple)
				return XmlDataTemplate;
			if (dataExchangeSystemTypeId == Signatures.DataExchangeEsp)
				return EspDataTemplate;
			if (dataExchangeSystemTypeId == Signatures.DataExchangeZalrorioAudble)
				return AudbleDataTemplate;
			// BavariaSolronor has a template here but no label in DataExchangeSystemTypeValueConverter,
			// so its label comes out as null.
			if (dataExchangeSystemTypeId == Signatures.DataExchangeBavariaSolronor)
				return BavariaSolronorDataTemplate;
			return null;
		}
	}

	/// <summary>
	/// Converter for the data-exchange-system-types.
	/// </summary>
	public class DataExchangeSystemTypeValueConverter : IValueConverter
	{
		/// <inheritdoc />
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value == null)
				return null;

			try
			{
				// A non-Guid value throws InvalidCastException, which is caught below and gives
				// null instead of a binding failure.
				var systemTypeId = (Guid)value;
				if (systemTypeId == Signatures.DataExchangeZalrorioAudble)
					return Resources.StringResources.DataExchangeSystemType_Audble;
				if (systemTypeId == Signatures.DataExchangeHiTrackCsv)
					return Resources.StringResources.DataExchangeSystemType_HiTrack;
				if (systemTypeId == Signatures.DataExchangeOz7)
					return Resources.StringResources.DataExchangeSystemType_Oz7;
				if (systemTypeId == Signatures.DataExchangeAnnaXimple)
					return Resources.StringResources.DataExchangeSystemType_Xml;
				if (systemTypeId == Signatures.DataExchangeEsp)
					return Resources.StringResources.DataExchangeSystemType_Esp;
				return null;

			}
			catch (InvalidCastException)
			{
				return null;
			}
		}

		/// <inheritdoc />
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// One-way only; a TwoWay binding that writes back to the source throws here.
			throw new NotSupportedException();
		}
	}
}
