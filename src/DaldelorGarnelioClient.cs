/// <summary>
/// Keeps the settings for one camera client of the native AV2000 library: the IP copied from a C
/// string, a timeout, a debug entity pointer and a managed byte buffer. Each native entry point is
/// a static extern that takes the client number as its first argument. Teardown runs from Dispose()
/// through Destroy to Terminate, which releases the native client only while the stored client
/// number is nonzero.
/// </summary>
public class DaldelorGarnelioClient : System.IDisposable {
    private string m_sCameraIp;
    private uint m_nTimeout;
    /// <summary>
    /// Stored as passed; nothing in this class frees or dereferences it.
    /// </summary>
    private unsafe s_DebugEntity* m_pDebugEntity;
    private byte[] m_aBuffer;
    /// <summary>
    /// Zero means no native client is held, and Terminate uses it as its guard.
    /// </summary>
    private uint m_nClientNumber;
    private int m_nCapacity;
    private int m_nSize;

    // Dll Import functions
    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_CreateClient")]
    private static extern int CreateClient(int number);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_DestroyClient")]
    private static extern void DestroyClient(int number);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_SetClientIp")]
    private static extern void SetClientIp(int number, string ip);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_SetClientTimeout")]
    private static extern void SetClientTimeout(int number, uint value);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_GetImage2")]
    private static extern int GetImage2(int number, ref byte[] pdata, ref int size, ref int capacity, int res, float zoom, int dx, int dy);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_GetWindowImage")]
    private static extern int GetWindowImage(int number, ref byte[] pData, ref uint nSize, ref uint nCapacity, int resolution, int left, int top, int width, int height);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_GetWindowImageQEx")]
    private static extern int GetWindowImageQEx(int number, ref byte[] pData, ref uint nSize, ref uint nCapacity, int resolution, int IsPercent, int Aquality, int left, int top, int width, int height, int codec, int streamId, ref int bIframe);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_UpdateVersion")]
    private static extern int UpdateVersion(int number);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_Model")]
    private static extern uint Model(int number);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_Version")]
    private static extern uint Version(int number);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_SetClientBuffer")]
    private static extern void SetClientBuffer(int number, byte[] pBuffer, int size);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_SetAllocateFunction")]
    private static extern void SetAllocateFunction(byte[] ptr);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_SetDeallocateFunction")]
    private static extern void SetDeallocateFunction(byte[] ptr);

    [System.Runtime.InteropServices.DllImport("AV2000.DLL", EntryPoint = "_SetReinitedFunction")]
    private static extern void SetReinitedFunction(byte[] ptr);

    public unsafe DaldelorGarnelioClient(sbyte* szIP, uint nTimeout, s_DebugEntity* pDebugEntity) {
        this.m_pDebugEntity = pDebugEntity;
        this.m_nClientNumber = 0;
        this.m_nTimeout = nTimeout;
        // new string(sbyte*) reads bytes up to the first null terminator, so szIP must be non-null
        // and null-terminated.
        this.m_sCameraIp = new string(szIP);
        // 0x500000 is 5,242,880 bytes; size and capacity start equal, so the whole buffer counts
        // as in use.
        this.m_nSize = 0x500000;
        this.m_nCapacity = 0x500000;
        this.m_aBuffer = new byte[this.m_nCapacity];
    }

    private void Destroy() {
        this.Terminate();
    }

    /// <summary>
    /// Marshals the bool as a single byte when it crosses to native code.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    public bool Terminate() {
        bool success = true;
        // Together with the reset below, this makes repeated Terminate calls harmless, because a
        // second call sees zero and skips DestroyClient.
        if (this.m_nClientNumber != 0) {
            DestroyClient((int)this.m_nClientNumber);
            // Cleared after destroying so that a later call never passes a stale number to the
            // library.
            this.m_nClientNumber = 0;
        }
        // Returns true on every path.
        return success;
    }

    protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing) {
        // Only the disposing path calls Destroy. The false path does nothing.
        if (disposing) {
            this.Destroy();
        }
    }

    public void Dispose() {
        this.Dispose(true);
        // The object has already been cleaned up, so the garbage collector need not finalize it.
        System.GC.SuppressFinalize(this);
    }
}
