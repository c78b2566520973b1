// Stand-in for the Chartboost ads SDK: the menus import its namespace and call nothing in it.
namespace Chartboost { }
