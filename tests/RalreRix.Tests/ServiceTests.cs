/*
 * Supplies a test IO service through a registrator and builder, then checks that the service
 * lookup returns the builder's instance and that a type with no builder yields null.
 */
using System.Collections;
using Drareno.Services;
using Drareno.SrvReg;
using Xunit;

namespace RalreRix.Tests
{
    /// <summary>A registrator as a plug-in assembly in the program folder brings it (found by the scan).</summary>
    public class TestIORegistrator : IServiceRegistrator
    {
        public void RegisterServiceBuilders(IList list) { list.Add(new TestIOBuilder()); }
    }

    public class TestIOBuilder : IServiceBuilder
    {
        /// <summary>
        /// One static instance, returned by every BuildService call, lets the test compare object
        /// identity with Assert.Same.
        /// </summary>
        public static readonly TestIO Instance = new TestIO();
        public System.Type ServiceType { get { return typeof(IMiniIOService); } }
        public string ServiceName { get { return "TestIO"; } }
        public object BuildService() { return Instance; }
    }

    public class TestIO : IMiniIOService
    {
        /// <summary>
        /// Holds the idata of the latest Set1 or Set2 call; the other arguments are ignored.
        /// </summary>
        public int Last;
        public bool Start() { return true; }
        public bool Close() { return true; }
        public void Set1(int idata, int delay, int backdelay, int backdata) { Last = idata; }
        public void Set1(int idata, int delay) { Last = idata; }
        public void Set1(int idata) { Last = idata; }
        public void Set2(int idata) { Last = idata; }
    }

    public class ServiceTests
    {
        [Fact]
        public void ServiceUtilGetsTheRegisteredServiceFromTheRegistry()
        {
            IMiniIOService io = ServiceUtil.GetIOService();
            Assert.Same(TestIOBuilder.Instance, io);
            Assert.Null(ServiceRegistry.GetService(typeof(IOfficeService)));
        }
    }
}
