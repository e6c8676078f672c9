/*
 * Declares an internal enum with four named states: None, Ready, Test and Submit.
 */
namespace TkTest
{
    internal enum TEST_STATE
    {
        None,
        Ready,
        Test,
        Submit,
    }
}
