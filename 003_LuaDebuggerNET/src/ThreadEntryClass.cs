/*
 * Pairs a thread's display name with its numeric ID.
 */
using System;

class ThreadEntryClass
{
    public String Name;
    public Int32 ThreadID;
}
