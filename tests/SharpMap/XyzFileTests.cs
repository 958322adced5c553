/*
 * Round-trips point samples through the xyz text format and checks that malformed rows raise a
 * FormatException. Each test gets its own temporary file, which Dispose deletes afterward.
 */
using System;
using System.IO;
using System.Linq;
using GeoAPI.Extensions.Coverages;
using NetTopologySuite.Extensions.Coverages;
using SharpMap;
using Xunit;

namespace Tests.SharpMap
{
    public class XyzFileTests : IDisposable
    {
        private readonly string path = Path.GetTempFileName();

        public void Dispose()
        {
            File.Delete(path);
        }

        [Fact]
        public void SamplesAreWrittenAndReadBackExactly()
        {
            // 0.1 and 1/3 have no exact short decimal form, so reading them back equal needs full
            // precision in the written text.
            var samples = new IPointValue[] { new PointValue { X = 0.1, Y = 1.0 / 3, Value = -2.5 }, new PointValue { X = 1e6, Y = 2, Value = 3 } };
            new XyzFile().Write(path, samples);

            var read = new XyzFile().Read(path).ToList();
            Assert.Equal(samples.Select(s => new[] { s.X, s.Y, s.Value }), read.Select(s => new[] { s.X, s.Y, s.Value }));
        }

        [Fact]
        public void RowsThatAreNoPointsAreRefused()
        {
            // The second row uses decimal commas, which do not parse as points.
            File.WriteAllText(path, "1 2 3\n1,5 2,5 3,0\n");
            Assert.Throws<FormatException>(() => new XyzFile().Read(path).ToList());
            File.WriteAllText(path, "1 2\n");
            // A row with only two numbers is refused, and the message names the line that failed.
            Assert.Contains("line 1", Assert.Throws<FormatException>(() => new XyzFile().Read(path).ToList()).Message);
        }
    }
}
