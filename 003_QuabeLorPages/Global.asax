<%@ Application Inherits="QuabeLor.Pages.MvcApplication" Language="C#" %>
