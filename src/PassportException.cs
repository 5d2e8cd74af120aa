/*
 * Exception from Passport sign-in, its Why telling a protocol fault from rejected credentials.
 */
using System;

public class PassportException : ApplicationException
{
    public Reason Why;

    public PassportException(Reason reason, string msg) : base(msg)
    {
        Why = reason;
    }

    public enum Reason
    {
        Protocol,
        Authentication
    }
}
