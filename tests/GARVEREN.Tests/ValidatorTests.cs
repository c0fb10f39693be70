/*
 * Exercises FluentValidation rule extensions on a small Row type. Each test builds one rule on an
 * InlineValidator, validates rows that pass, fail or fall outside the rule's condition, and checks
 * the exact messages returned.
 */
using System.Linq;
using FluentValidation;
using GARVEREN.DataAccess.Implementation.EnumMapping;
using GARVEREN.DataAccess.Models.Enums;
using GARVEREN.DataAccess.Validation.FluentValidation;
using Xunit;

namespace GARVEREN.Tests
{
    public class ValidatorTests
    {
        /// <summary>
        /// Start and End are typed object, so the rules see boxed doubles or null. Relative
        /// defaults to true, so conditional rules apply unless a test clears it.
        /// </summary>
        public class Row
        {
            public object Start { get; set; }
            public object End { get; set; }
            public ExcelRibAlignment? Alignment { get; set; }
            public bool Relative { get; set; } = true;
        }

        /// <summary>
        /// Flattens a validation result to its message texts so each test can assert none, or a
        /// single exact text.
        /// </summary>
        private static string[] Errors(InlineValidator<Row> validator, Row row)
            => validator.Validate(row).Errors.Select(error => error.ErrorMessage).ToArray();

        [Fact]
        public void IsInRange_checks_bounds_only_when_its_condition_holds()
        {
            var validator = new InlineValidator<Row>();
            validator.RuleFor(row => row.Start).IsInRange(row => row.Relative, 0d, 1d);

            // 1 sits on the upper bound and passes. 1.5 fails while Relative is true and passes
            // once it is false.
            Assert.Empty(Errors(validator, new Row { Start = 1d }));
            Assert.Equal("The field 'Start' must be between 0 and 1", Assert.Single(Errors(validator, new Row { Start = 1.5 })));
            Assert.Empty(Errors(validator, new Row { Start = 1.5, Relative = false }));
        }

        [Fact]
        public void EnumIsAllowed_names_the_value_and_the_allowed_ones_as_the_workbook_writes_them()
        {
            var validator = new InlineValidator<Row>();
            var mapper = new ExcelEnumToStringMapper(new ExcelEnumMapperTranslationLocator());
            validator.RuleFor(row => row.Alignment).EnumIsAllowed(new[] { ExcelRibAlignment.Centre, ExcelRibAlignment.Top }, mapper);

            Assert.Empty(Errors(validator, new Row { Alignment = ExcelRibAlignment.Top }));
            // Bottom is outside the allowed pair, so the message names it and lists the allowed
            // values in the order they were given, joined by a comma.
            Assert.Equal("The field 'Alignment' has as value 'Bottom' which is not allowed. Allowed values are: 'Centre, Top'",
                Assert.Single(Errors(validator, new Row { Alignment = ExcelRibAlignment.Bottom })));
        }

        [Fact]
        public void HasDefaultValueWhen_fills_only_an_empty_value_and_never_fails()
        {
            var validator = new InlineValidator<Row>();
            validator.RuleFor(row => row.Start).HasDefaultValueWhen(row => row.Relative, row => row.Start = 0d);

            var empty = new Row();
            var given = new Row { Start = 0.3 };
            // The empty row gets 0 written by the setter action, while the row already holding 0.3
            // keeps it. Neither row produces an error.
            Assert.Empty(Errors(validator, empty));
            Assert.Empty(Errors(validator, given));
            Assert.Equal(0d, empty.Start);
            Assert.Equal(0.3, given.Start);
        }

        [Fact]
        public void HasDifferentPositionThan_fails_when_both_positions_are_equal()
        {
            var validator = new InlineValidator<Row>();
            validator.RuleFor(row => row.Start).HasDifferentPositionThan(row => row.End);

            Assert.Empty(Errors(validator, new Row { Start = 0d, End = 1d }));
            // A missing End counts as different, so only two equal values, here 0.5 and 0.5, fail.
            Assert.Empty(Errors(validator, new Row { Start = 0d }));
            Assert.Equal("The field 'Start' must have different position than 'End'", Assert.Single(Errors(validator, new Row { Start = 0.5, End = 0.5 })));
        }
    }
}
