/*
 * Checks two JetBrains.Annotations attributes: LocalizationRequiredAttribute counts as equal only
 * to another of its own type with the same Required value, and BaseTypeRequiredAttribute is itself
 * marked as needing Attribute as a base type.
 */
using System;
using JetBrains.Annotations;
using Xunit;

namespace ColaUpdater.Tests
{
    public class AnnotationsTests
    {
        [Fact]
        public void LocalizationRequiredIsEqualOnlyToOneWithTheSameRequired()
        {
            var required = new LocalizationRequiredAttribute(true);

            Assert.True(required.Equals(new LocalizationRequiredAttribute(true)));
            Assert.False(required.Equals(new LocalizationRequiredAttribute(false)));
            // Comparing with null or with a different attribute type gives false rather than
            // throwing.
            Assert.False(required.Equals(null));
            Assert.False(required.Equals(new PureAttribute()));
        }

        [Fact]
        public void BaseTypeRequiredOnItselfCarriesAttribute()
        {
            var onItself = (BaseTypeRequiredAttribute)Attribute.GetCustomAttribute(typeof(BaseTypeRequiredAttribute), typeof(BaseTypeRequiredAttribute));

            Assert.Equal(new[] { typeof(Attribute) }, onItself.BaseTypes);
        }
    }
}
