// The localization namespace that 001_A, 007, 011_A and 012_A name in a using; its manager is AWM.
namespace WUL.Localization
{
}
