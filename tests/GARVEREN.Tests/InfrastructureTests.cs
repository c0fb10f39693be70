/*
 * Exercises the infrastructure helpers. Guard extensions return their input when a check passes,
 * and otherwise throw StructuralAnalysisFormatException wrapping an inner exception that names the
 * kind of fault. The string extensions parse numbers, versions and dates and split words by case.
 * The event service delivers a published event only to handlers subscribed to its type.
 */
using System;
using System.ComponentModel;
using GARVEREN.Infrastructure;
using GARVEREN.Infrastructure.Events;
using GARVEREN.Infrastructure.Exceptions;
using GARVEREN.Infrastructure.Extensions;
using Xunit;

namespace GARVEREN.Tests
{
    public class InfrastructureTests
    {
        /// <summary>
        /// Only the values 0 and 1 are defined, so the cast of 7 below gives an undefined member.
        /// </summary>
        private enum Colour { Red, Green }

        [Fact]
        public void Guard_checks_return_the_value_and_wrap_failures()
        {
            Assert.Equal("x", "x".IsNotNull("p"));
            // A null argument fails with ArgumentNullException as the inner exception.
            Assert.IsType<ArgumentNullException>(Assert.Throws<StructuralAnalysisFormatException>(() => Guard.IsNotNull<object>(null, "p")).InnerException);

            // Bounds are inclusive.
            Assert.Equal(3, 3.IsInRange(1, 3, "p"));
            Assert.Throws<StructuralAnalysisFormatException>(() => 4.IsInRange(1, 3, "p"));

            // Null text is a null argument, blank text an invalid one.
            Assert.IsType<ArgumentNullException>(Assert.Throws<StructuralAnalysisFormatException>(() => ((string)null).IsNotNullOrWhiteSpace("p")).InnerException);
            Assert.IsType<ArgumentException>(Assert.Throws<StructuralAnalysisFormatException>(() => " ".IsNotNullOrWhiteSpace("p")).InnerException);

            // A single element fails a minimum of two.
            Assert.Throws<StructuralAnalysisFormatException>(() => new[] { 1 }.HasAtLeastNElements(2, "p"));
            // Null does not pass as a string, so the type check throws.
            Assert.Throws<StructuralAnalysisFormatException>(() => ((object)null).IsOfType<string>("p"));
            Assert.Equal("s", ((object)"s").IsOfType<string>("p"));
        }

        [Fact]
        public void Guard_IsDefined_rejects_undefined_and_disallowed_members()
        {
            Assert.Equal(Colour.Green, Colour.Green.IsDefined("p"));
            var undefined = Assert.Throws<StructuralAnalysisFormatException>(() => ((Colour)7).IsDefined("p"));
            Assert.IsType<InvalidEnumArgumentException>(undefined.InnerException);
            // Green is a defined member but is not in the allowed list, which holds only Red, so
            // it is rejected.
            Assert.Throws<StructuralAnalysisFormatException>(() => Colour.Green.IsDefined("p", new[] { Colour.Red }));
        }

        [Fact]
        public void String_parsing_reads_either_decimal_separator_and_versions()
        {
            // In these cases the last separator acts as the decimal one. "1.234,5" and "1,234.5"
            // both give 1234.5, and the lone comma in "2,5" gives 2.5.
            Assert.Equal(1234.5, "1.234,5".ParseDoubleAsInvariant());
            Assert.Equal(1234.5, "1,234.5".ParseDoubleAsInvariant());
            Assert.Equal(2.5, "2,5".ParseDoubleAsInvariant());
            Assert.Null("abc".ParseDoubleAsInvariant());
            // Negative text yields null rather than a number.
            Assert.Null("-1".ParseIntAsInvariant());
            // The leading "V" and the trailing dot are dropped, which leaves version 1.2.
            Assert.Equal(new Version(1, 2), "V1.2.".ParseAsVersion());
            Assert.Null("1e10".ParseAsDateTimeInvariant());
            // Digits are split from letters as well, and passing true lowercases each word after
            // the first.
            Assert.Equal("Arc 3 P", "Arc3P".AddSpacesBetweenCases());
            Assert.Equal("Global coordinate system", "GlobalCoordinateSystem".AddSpacesBetweenCases(true));
        }

        [Fact]
        public void Events_reach_subscribers_of_their_type_until_they_unsubscribe()
        {
            IEventService events = new EventService();
            int received = 0;
            // Each ProgressEvent adds 1, while the LogEvent handler would add 100. A total of
            // exactly 1 therefore shows that the log handler never ran and that the Stop published
            // after unsubscribing was not delivered.
            var subscription = events.Subscribe<ProgressEvent>(_ => received++);
            events.Subscribe<LogEvent>(_ => received += 100);

            events.Publish(ProgressEvent.Start(Guid.NewGuid()));
            events.Unsubscribe(subscription);
            events.Publish(ProgressEvent.Stop(Guid.NewGuid()));

            Assert.Equal(1, received);
        }
    }
}
