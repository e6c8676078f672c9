using IxreVio;
using Xunit;

namespace IxreVio.Tests
{
    public class EncryptionTests
    {
        [Fact]
        public void DesCrypRoundTripsAndSwapsPairs()
        {
            DESCryp des = new DESCryp();
            string secret = des.EnCryp("教员站 127.0.0.1");
            Assert.Matches("^[0-9]+(-[0-9]+)+$", secret);
            Assert.Equal("教员站 127.0.0.1", des.DeCryp(secret));
            Assert.Equal("badce", des.enc_string("abcde"));
        }
    }
}
