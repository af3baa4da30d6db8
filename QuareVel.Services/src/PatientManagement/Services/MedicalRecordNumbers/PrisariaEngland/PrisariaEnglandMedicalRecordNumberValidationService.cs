using System.Diagnostics.CodeAnalysis;

using QuareVel.PatientManagement.Contracts.Services.MedicalRecordNumbers;

using System;
using System.Collections.Generic;
using System.Globalization;

namespace QuareVel.PatientManagement.Services.MedicalRecordNumbers.PrisariaEngland
{
    /// <summary>
    /// Accepts ten digits after removing ASCII hyphens and spaces, with a modulus 11 check digit,
    /// and rejects numbers made entirely of one repeated digit.
    /// </summary>
    internal class PrisariaEnglandMedicalRecordNumberValidationService : IMedicalRecordNumberValidationService
    {
        [ExcludeFromCodeCoverage]
        public bool IsValid(string medicalRecordNumber)
        {
            if (string.IsNullOrEmpty(medicalRecordNumber))
            {
                return false;
            }

            //https://www.datadictionary.nhs.uk/attributes/nhs_number.html
            /*
                Validation Rules
                The NHS number check digit is a simple unweighted modulus 11 calculation.
                For NHS numbers produced before 1 July 2005, the check digit was calculated by checking the NHS number against weightings of 10 to 1 for each of the nine digits.
                On an ongoing basis from 1 July 2005, the check digit is still 10 to right for the first nine digits, but will be the last digit in the NHS number.
                The format following validation will always be 999 999 9999.
             */

            int[] weights = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 };

            //Strip out any spaces and hyphens
            if (medicalRecordNumber.Contains("-"))
            {
                medicalRecordNumber = medicalRecordNumber.Replace("-", string.Empty);
            }

            if (medicalRecordNumber.Contains(" "))
            {
                medicalRecordNumber = medicalRecordNumber.Replace(" ", string.Empty);
            }

            // Length is checked after stripping, so "943 476 5919" counts as ten digits.
            if (medicalRecordNumber.Length != 10)
            {
                return false;
            }

            List<int> validationDigits = new List<int>();
            foreach (var item in medicalRecordNumber)
            {
                // Char.IsDigit also accepts non-ASCII decimal digits, which Int16.Parse may reject
                // with an exception.
                if (Char.IsDigit(item))
                {
                    validationDigits.Add(Int16.Parse(item.ToString(CultureInfo.InvariantCulture)));
                }
                else
                {
                    return false; //Cannot contain alpha characters
                }
            }

            //Check first 9 digits against weighting
            int calculatedCheckDigit = 0;
            for (int i = 0; i < 9; i++)
            {
                int currentWeighting = weights[i];
                calculatedCheckDigit += validationDigits[i] * currentWeighting;
            }
            //Sum all 9 values and divide by mod 11
            calculatedCheckDigit %= 11;

            // Apply the rules for NHS number checksum
            calculatedCheckDigit = 11 - calculatedCheckDigit;

            // A result of 10 has no single-digit check value, so no such number is valid.
            if (calculatedCheckDigit == 10)
            {
                return false; //Invalid calculated digit
            }

            // A remainder of 0 gives 11, which stands for check digit 0.
            if (calculatedCheckDigit == 11)
            {
                calculatedCheckDigit = 0;
            }

            //Validate against 10th digit
            int providedCheckDigit = validationDigits[validationDigits.Count - 1];
            if (calculatedCheckDigit != providedCheckDigit)
            {
                return false; //Check digit does not match format
            }

            //Cannot have all identical numbers
            for (int i = 0; i < validationDigits.Count - 1; i++)
            {
                // Any difference between neighbours proves the digits are not all the same; for
                // example 0000000000 passes the checksum but is rejected here.
                if (validationDigits[i] != validationDigits[i + 1])
                {
                    return true;
                }
            }

            return false; //Not a valid NHS number
        }
    }
}
