/*
 * Checks module entry points that need no camera: a set of operations that all answer
 * OperationIsValid, storing a result in a message, accepting video requests, and terminating a
 * client.
 */
using Xunit;

public unsafe class OperationsTests
{
    [Fact]
    public void UnsupportedOperationsAnswerOperationIsValid()
    {
        // Every pointer argument here is null or default, and each call must still answer
        // OperationIsValid.
        e_QSR_RESULT[] results =
        {
            Module1.StopCameraOperation(null, 1),
            Module1.StartCameraDirectDisplayToSurface(null, null, 0, 1),
            Module1.StartCameraDirectDisplay(null, null, 1),
            Module1.SetSensitivity(null, null, 1),
            Module1.SetDurationSeconds(null, 5, 1),
            Module1.ActivateAlarm(null, default, 1, 1),
            Module1.SetBlockmap(null, null, 0, 0, 0, default, 1),
            Module1.RefreshCamera(null, 1),
            Module1.ResetCameraSettings(null, 1, 1),
            Module1.RestartCamera(null, 1, 1),
            Module1.StartMicrophone(null, 1, null, 1),
            Module1.StopMicrophone(null, 1, 1),
            Module1.SetCameraSensitivity(null, 1, null, 1),
            Module1.SetCameraDuration(null, 1, 5, 1),
            Module1.StartSensor(null, 1, 1, 1),
            Module1.ActivateCameraAlarm(null, 1, default, 1, 1),
            Module1.ChangeTime(null, null, null, 1),
            Module1.SetCameraBlockmap(null, 1, null, 0, 0, 0, default, 1),
            Module1.SetRelay(null, 1, default, 0, 1),
            Module1.SetOutputMapping(null, 0, null, 1),
            Module1.SetFpsDevices(null, 0, 0, null, 1),
        };
        Assert.All(results, result => Assert.Equal(e_QSR_RESULT.e_QSR_RESULT_OperationIsValid, result));
    }

    [Fact]
    public void MessageCarriesItsResultAndVideoRequestsAreAccepted()
    {
        DaldelorHardware.Message message = default;
        Module1.SetMessageResult(&message, e_QSR_RESULT.e_QSR_RESULT_FunctionFailed);
        Assert.Equal(e_QSR_RESULT.e_QSR_RESULT_FunctionFailed, message.Result);
        // Both arguments are null, and the answer must still be true.
        Assert.True(Module1.CanHandleVideoRequest(null, null));
    }

    [Fact]
    public void ClientTerminatesTwiceAndDisposes()
    {
        // The address is pinned with fixed and ends in a zero byte, so the client receives a C
        // string that stays in place during construction.
        fixed (byte* address = System.Text.Encoding.ASCII.GetBytes("127.0.0.1\0"))
        {
            DaldelorGarnelioClient client = new DaldelorGarnelioClient((sbyte*)address, 5000, null);
            // Terminate may be called again and must still return true before Dispose.
            Assert.True(client.Terminate());
            Assert.True(client.Terminate());
            client.Dispose();
        }
    }
}
