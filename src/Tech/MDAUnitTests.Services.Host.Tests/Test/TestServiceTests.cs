/*
 * Calls the test service through TestServiceClient. One test checks that a successful transaction
 * returns the user code as the user name. The other checks that a failing transaction reaches the
 * caller as a FaultException carrying the code and message sent in the request.
 */
namespace MDAUnitTests.Services.Host.Tests.Test
{
    using System.ServiceModel;
    using MDAUnitTests.Services.Contracts.Test;
    using NUnit.Framework;
    using Vortal.CommonLibrary.Common;
    using Vortal.CommonLibrary.SOA;

    [TestFixture]
    public class TestServiceTests
    {
        [Test]
        public void SampleBusinessTransaction_ValidArgs_Succeeds()
        {
            using (var client = new TestServiceClient())
            {
                // Info is filled through a nested object initializer on the RequestMessageInfo
                // passed to the constructor; only UserCode is checked against the response.
                var req = new SampleBusinessTransactionRequestMessage(new RequestMessageInfo()) {Info = {CompanyCode = "Something", UserCode = "Something"}};

                var res = client.SampleBusinessTransaction(req);

                Assert.AreEqual(req.Info.UserCode, res.UserName);
            }
        }

        [TestCase("SomeCode", "SomeMessage"), TestCase("Another", "EvenAnother")]
        public void ErrorBusinessTransaction_ThrowsAVortalBaseException_ThrowsCorrectException(string code, string message)
        {
            // Stays null if the call throws no FaultException, so the first assertion fails.
            FaultException fe = null;
            using (var client = new TestServiceClient())
            {
                try
                {
                    var req = new ErrorBusinessTransactionRequestMessage(new RequestMessageInfo())
                              {
                                  Info = {UserCode = "UserCode", CompanyCode = "CompanyCode"},
                                  Code = code,
                                  Message = message
                              };

                    client.ErrorBusinessTransaction(req);
                }
                catch (FaultException e)
                {
                    fe = e;
                }
            }


            Assert.IsNotNull(fe);
            Assert.AreEqual(message, fe.Message);
            // Passes only if the fault code's Name equals the Code sent and the fault message
            // equals the Message sent.
            Assert.AreEqual(code, fe.Code.Name);
        }
        
    }
}
