/*
 * Declares an empty public class with no members.
 */
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows;


namespace AutoUpdateClient.Simple
{
    public class AutoUpdateSimpleClient
    {
    }
}
