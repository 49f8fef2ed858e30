using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kwt.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowBuilds()
        {
            var form = new FormKwt();
            Assert.Equal("Translator 7.6.007", form.Text);
        }
    }
}
