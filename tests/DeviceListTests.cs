/*
 * Inserts byte addresses as devices into the native list inside a DeviceListHolder, walks them
 * back with begin and end iterators, and compares the two. The list sits 4 bytes into the holder
 * and its lock handle 32 bytes in, so each test constructs the holder first and destroys it last.
 */
using System.Collections.Generic;
using std;
using Xunit;

public unsafe class DeviceListTests
{
    private static List<long> Walk(DeviceList* list)
    {
        List<long> devices = new List<long>();
        DeviceList.Iterator position, end;
        Module1.Begin(list, &position);
        Module1.End(list, &end);
        while (Module1.NotEqual((DeviceList.ConstIterator*)&position, (DeviceList.ConstIterator*)&end))
        {
            // Each element is read as a pointer value, so the result lists device addresses in
            // walk order.
            devices.Add((long)*Module1.Dereference(&position));
            Module1.Increment(&position);
        }
        return devices;
    }

    private static List<long> Insert(DeviceList* list, byte* devices, int count)
    {
        List<long> inserted = new List<long>();
        for (int i = 0; i < count; i++)
        {
            // Each device is the address of one stack byte, which gives distinct pointers to
            // compare without building real devices.
            Module1.InsertDevice(list, (DaldelorDevice*)(devices + i));
            inserted.Add((long)(devices + i));
        }
        return inserted;
    }

    [Fact]
    public void DevicesAreWalkedInOrderAndCleared()
    {
        DeviceListHolder holder;
        Module1.ConstructDeviceListHolder(&holder);
        DeviceList* list = (DeviceList*)((byte*)&holder + 4);
        byte* devices = stackalloc byte[3];
        List<long> inserted = Insert(list, devices, 3);
        Assert.Equal(inserted, Walk(list));

        Assert.True(Module1.ClearDevices(&holder));
        Assert.Empty(Walk(list));
        // After clearing, the int 24 bytes into the list must also read 0.
        Assert.Equal(0, *(int*)((byte*)list + 24));

        inserted = Insert(list, devices + 1, 2);
        Assert.Equal(inserted, Walk(list));
        Module1.DestroyDeviceListHolder(&holder);
    }

    [Fact]
    public void ClearingWaitsForTheLockAndGivesUp()
    {
        DeviceListHolder holder;
        Module1.ConstructDeviceListHolder(&holder);
        DeviceList* list = (DeviceList*)((byte*)&holder + 4);
        byte* devices = stackalloc byte[3];
        List<long> inserted = Insert(list, devices, 3);

        void* listLock = *(void**)((byte*)&holder + 32);
        // A zero-timeout wait returning 0 means the test now holds the lock, so ClearDevices fails
        // and all three devices stay listed.
        Assert.Equal(0u, Module1.WaitForSingleObject(listLock, 0));
        Assert.False(Module1.ClearDevices(&holder));
        Assert.Equal(inserted, Walk(list));

        // Signalling the lock again lets the holder be destroyed.
        Module1.SetEvent(listLock);
        Module1.DestroyDeviceListHolder(&holder);
    }
}
